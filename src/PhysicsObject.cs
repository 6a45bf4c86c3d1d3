using UnityEngine;

public class PhysicsObject : MonoBehaviour {

	protected Vector2 velocity;
	protected Vector2 targetVelocity;
	protected bool grounded;

	// Space kept between the body and what it stands on or runs into.
	private const float gap = 0.01f;

	private Rigidbody2D body;
	private RaycastHit2D[] hits = new RaycastHit2D[8];

	// Not Awake: the subclass has its own.
	private void OnEnable ()
	{
		body = GetComponent<Rigidbody2D>();
	}

	private void Update ()
	{
		targetVelocity = Vector2.zero;
		ComputeVelocity();
	}

	protected virtual void ComputeVelocity()
	{
	}

	private void FixedUpdate ()
	{
		velocity += Physics2D.gravity * Time.deltaTime;
		velocity.x = targetVelocity.x;
		grounded = false;

		Move(Vector2.right, velocity.x * Time.deltaTime);
		Move(Vector2.up, velocity.y * Time.deltaTime);
	}

	// Moves the body by amount along axis, stopping a gap short of the first solid collider in the way.
	private void Move (Vector2 axis, float amount)
	{
		Vector2 direction = axis * Mathf.Sign(amount);
		float distance = Mathf.Abs(amount);
		int count = body.Cast(direction, hits, distance + gap);
		for (int i = 0; i < count; i++)
		{
			distance = Mathf.Min(distance, hits[i].distance - gap);
			if (axis.y != 0)
			{
				// A hit below means the body stands on it.
				grounded = grounded || amount < 0;
				velocity.y = 0;
			}
		}
		body.position = body.position + direction * distance;
	}
}
