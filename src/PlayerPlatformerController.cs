/*
 * Turns horizontal input into a target velocity for the PhysicsObject base, and sets vertical
 * velocity for jumps.
 */
using UnityEngine;

public class PlayerPlatformerController : PhysicsObject {

	public float maxSpeed = 7;
	public float jumpTakeOffSpeed = 7;

	private Animator animator;
	
	private void Awake ()
	{
        animator = GetComponent<Animator>();
    }
	
	protected override void ComputeVelocity()
	{
		Vector2 move = Vector2.zero;
		
		move.x = Input.GetAxis ("Horizontal");
		
		if (Input.GetButtonDown ("Jump") && grounded)
		{
			velocity.y = jumpTakeOffSpeed;
		} else if (Input.GetButtonUp ("Jump"))
		{
			// Releasing Jump while still rising halves the upward speed, so a short tap gives a
			// lower jump.
			if (velocity.y > 0)
			{
				velocity.y = velocity.y * 0.5f;
			}
		}
		
		targetVelocity = move * maxSpeed;
	}
}
