using UnityEngine;

/// <summary>
/// The player's car body.
/// </summary>
public class Car : MonoBehaviour
{
	public float groundDistance = 1.0f;

	/// <summary>
	/// A short ray down from the car finds the ground; the ray alone decides, whatever state the
	/// caller last knew.
	/// </summary>
	public bool IsOnGround(bool onGround)
	{
		return Physics.Raycast(transform.position, -Vector3.up, groundDistance);
	}
}
