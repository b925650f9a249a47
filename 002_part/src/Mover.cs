using UnityEngine;

/// <summary>
/// Moves its object along its forward axis at speed, set on the rigidbody as the object is
/// enabled. Speed goes back to its start value when the object is pooled, as DestroyByContact's
/// life does.
/// </summary>
public class Mover : MonoBehaviour
{
	public float speed;
	private float startSpeed;

	void Awake()
	{
		startSpeed = speed;
	}

	void OnEnable()
	{
		rigidbody.velocity = transform.forward * speed;
	}

	void OnDisable()
	{
		speed = startSpeed;
	}
}
