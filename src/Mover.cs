using UnityEngine;

/// <summary>
/// Moves its object along its forward axis at speed, set on the rigidbody as the object is
/// enabled. Speed goes back to its start value when the object is pooled, as DestroyByContact's
/// life does. The start value is the first one set (the inspector's), kept with every copy, since
/// GameMechanics lowers the speed of a new copy before it ever wakes.
/// </summary>
public class Mover : MonoBehaviour
{
	private float currentSpeed;
	private float startSpeed;
	private bool startKnown;

	public float speed
	{
		get { return currentSpeed; }
		set
		{
			if (!startKnown)
			{
				startSpeed = value;
				startKnown = true;
			}
			currentSpeed = value;
		}
	}

	void OnEnable()
	{
		rigidbody.velocity = transform.forward * currentSpeed;
	}

	void OnDisable()
	{
		currentSpeed = startSpeed;
	}
}
