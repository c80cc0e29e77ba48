using UnityEngine;

/// <summary>
/// Damps linear and angular velocity every physics step. Friction 0.1 keeps 90% per step, 0 changes
/// nothing and 1 stops the body.
/// </summary>
public class DistanceJoint2D : MonoBehaviour
{
	[Range(0.00f, 1.00f)]
	public float Friction;

	protected Rigidbody2D Rigidbody;

    void Awake()
	{
		Rigidbody = GetComponent<Rigidbody2D>();
	}
//update type we are going to use
	void FixedUpdate()
	{
//inverse-- 1-variable. is the amount assigned to the rigidbody
		Rigidbody.velocity = Rigidbody.velocity * (1 - Friction);
		Rigidbody.angularVelocity = Rigidbody.angularVelocity * (1 - Friction);
	}
}
