using UnityEngine;

/// <summary>
/// Holds the GUISkin the play level's HUD and windows are drawn with.
/// </summary>
public class Console : MonoBehaviour
{
	public GUISkin skin;
}
