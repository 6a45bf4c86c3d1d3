/*
 * Activates the second display only once per run; the static flag prevents repeats when scenes
 * reload.
 */
using UnityEngine;

public class SecondScreen : MonoBehaviour
{
    static bool AlreadyActivated = false;

    private void Awake()
    {

        if(Display.displays.Length > 1 && !AlreadyActivated)
        {
            Display.displays[1].Activate();
            AlreadyActivated = true;
        }
    }
}
