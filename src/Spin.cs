using UnityEngine;

public class Spin : MonoBehaviour
{
    private Rigidbody _rigidbody;
    public float Torque;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.AddTorque(Vector3.up * Torque);
    }
}
