/*
 * Holds a minimum and maximum 2D bound, both starting at zero.
 */
using UnityEngine;
public class JoystickBoundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
