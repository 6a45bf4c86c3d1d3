/*
 * Pressing M swaps the displays that the two cameras render to.
 */
using UnityEngine;

public class SwitchScreen : MonoBehaviour
{
    public Camera roverCam;
    public Camera stickCamera;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Saved first because the next line overwrites it.
            int targetDisplay = roverCam.targetDisplay;
            roverCam.targetDisplay = stickCamera.targetDisplay;
            stickCamera.targetDisplay = targetDisplay;
        }
    }
}
