/*
 * Gives a Rigidbody discrete moves. Each call adds an upward world force of JumpForce, plus either
 * a push along the rover's own forward or back axis or a torque about world up.
 */
using UnityEngine;

public class RoverMovement : MonoBehaviour
{
    public float RotationGrades;
    public float ForceMultiplayer;
    public float JumpForce;

    private Rigidbody _rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    public void MoveForward()
    {
        _rigidbody.AddForce(Vector3.up * JumpForce);
        // The push follows the rover's own facing, unlike the lift, which is in world space.
        _rigidbody.AddRelativeForce(Vector3.forward * ForceMultiplayer);
        print("Forward");
    }

    public void MoveBackwards()
    {
        _rigidbody.AddForce(Vector3.up * JumpForce);
        _rigidbody.AddRelativeForce(Vector3.back * ForceMultiplayer);
        print("Backwards");
    }

    public void RotateLeft()
    {
        _rigidbody.AddForce(Vector3.up * JumpForce);
        // The two rotations use opposite torque about world up, sized by RotationGrades.
        _rigidbody.AddTorque(Vector3.up * RotationGrades);
        print("Left");
    }

    public void RotateRight()
    {
        _rigidbody.AddForce(Vector3.up * JumpForce);
        _rigidbody.AddTorque(Vector3.down * RotationGrades);
        print("Right");
    }
}
