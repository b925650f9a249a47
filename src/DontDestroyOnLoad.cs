using UnityEngine;

/// <summary>
/// Keeps the attached object alive across scene loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
	void Awake()		// l'objet sera conservé pendant toute l'exécution du jeu au travers de 
	{					// chaque scene pour lesquelles il sera inséré
		DontDestroyOnLoad(gameObject);
	}
}
