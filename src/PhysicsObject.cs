using UnityEngine;

public class PhysicsObject : MonoBehaviour {

	protected Vector2 velocity;
	protected Vector2 targetVelocity;
	protected bool grounded;

	// Kept between the body and what it meets.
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

		Move(new Vector2(velocity.x, 0) * Time.deltaTime);
		Move(new Vector2(0, velocity.y) * Time.deltaTime);
	}

	// Moves the body by step, up to a gap short of the first solid collider.
	private void Move (Vector2 step)
	{
		float distance = step.magnitude;
		int count = body.Cast(step.normalized, hits, distance + gap);
		for (int i = 0; i < count; i++)
		{
			distance = Mathf.Min(distance, hits[i].distance - gap);
			if (step.y != 0)
			{
				grounded = grounded || step.y < 0;
				velocity.y = 0;
			}
		}
		body.position = body.position + step.normalized * distance;
	}
}
