/*
 * Drives a Rigidbody that hovers above the ground. Update reads the vertical and horizontal axes
 * into powerInput and turnInput, scaled down by Friction, and FixedUpdate turns them into forward
 * thrust and yaw torque. A downward raycast adds upward acceleration that grows as the body sinks
 * below hoverHeight. The public Move and Rotate methods overwrite the same inputs, but Update
 * replaces them again on the next frame.
 */
using UnityEngine;

public class HoverMotor : MonoBehaviour
{

    private float powerInput;
    private float turnInput;
    private Rigidbody carRigidbody;

    public float Friction;

    public float speed = 90.0f;
    public float turnSpeed = 5.0f;
    public float hoverForce = 65.0f;
    public float hoverHeight = 3.5f;
    public float LogWhenItsHigherThan = 0.05F;

    private readonly int DEFAULT_FORCE = 1;

    private void Awake()
    {
        carRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        powerInput = Input.GetAxis("Vertical");
        turnInput = Input.GetAxis("Horizontal");

        // Friction divides the axes: Friction 2 turns a full axis value of 1 into 0.5, and a
        // Friction of 0 gives infinity or NaN.
        powerInput = powerInput / Friction;
        turnInput = turnInput / Friction;

        if(turnInput <= -LogWhenItsHigherThan || turnInput >= LogWhenItsHigherThan || powerInput <= -LogWhenItsHigherThan || powerInput >= LogWhenItsHigherThan)
        {
            print("power: " + powerInput + ", turn: " + turnInput);
        }
    }

    private void FixedUpdate()
    {

        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, hoverHeight))
        {
            // The lift falls off linearly, from full at distance 0 to none at hoverHeight; a hit
            // at 1.75 with hoverHeight 3.5 gives 0.5 × hoverForce.
            float proportionalHeight = (hoverHeight - hit.distance) / hoverHeight;

            Vector3 appliedHoverForce = Vector3.up * proportionalHeight * hoverForce;

            carRigidbody.AddForce(appliedHoverForce, ForceMode.Acceleration);
        }

        carRigidbody.AddRelativeForce(0f, 0f, powerInput * speed);
        carRigidbody.AddRelativeTorque(0f, turnInput * turnSpeed, 0f);
    }

    public void MoveForward(int input)
    {
        powerInput = Mathf.Abs(input);
        print("Forward");
    }

    public void MoveBackwards(int input)
    {
        powerInput = -Mathf.Abs(input);
        print("Backwards");
    }

    public void RotateLeft(int input)
    {
        turnInput = -Mathf.Abs(input);
        print("Left");
    }

    public void RotateRight(int input)
    {
        turnInput = Mathf.Abs(input);
        print("Right");
    }

    public void MoveForward()    
    {
        MoveForward(DEFAULT_FORCE);
    }

    public void MoveBackwards()
    {
        MoveBackwards(DEFAULT_FORCE);
    }

    public void RotateLeft()
    {
        RotateLeft(DEFAULT_FORCE);
    }

    public void RotateRight()
    {
        RotateRight(DEFAULT_FORCE);
    }

}
