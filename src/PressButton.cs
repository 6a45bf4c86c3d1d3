/*
 * Acts as a physical button. When this object drops to or below TriggerPosition's height, it sends
 * the chosen ButtonAction to the RoverMovement on Target, then ignores further presses for
 * cooldown seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressButton : MonoBehaviour
{

    public ButtonAction OnPressedAction;
    public GameObject Target;
    private RoverMovement roverController;
    public float cooldown;
    private bool canPress = true;
    public GameObject TriggerPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Target must carry a RoverMovement, which is looked up only once, here.
        roverController = Target.GetComponent<RoverMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canPress)
        {
            if (transform.position.y <= TriggerPosition.transform.position.y)
            {
                buttonPressed(OnPressedAction);
                // canPress is cleared so the button fires once per cooldown even while it stays
                // pressed down; clearCooldown sets it back.
                canPress = false;
                StartCoroutine(clearCooldown());
            }
        }
    }

    IEnumerator clearCooldown()
    {
        yield return new WaitForSeconds(cooldown);
        canPress = true;
    }

    private void buttonPressed(ButtonAction action)
    {
        switch (action)
        {
            case ButtonAction.MoveForward:
                roverController.MoveForward();
                break;
            case ButtonAction.MoveBackwards:
                roverController.MoveBackwards();
                break;
            case ButtonAction.RotateLeft:
                roverController.RotateLeft();
                break;
            case ButtonAction.RotateRight:
                roverController.RotateRight();
                break;
            // Enum values with no case here only log an error.
            default:
                Debug.LogError("Action not implemented");
                break;
        }
    }
}
