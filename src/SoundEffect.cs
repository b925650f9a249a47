using UnityEngine;

/// <summary>
/// The clip its object plays on a click or a shot.
/// </summary>
public class SoundEffect : MonoBehaviour
{
	public AudioClip soundEffect;
}
