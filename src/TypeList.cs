using UnityEngine;

[System.Serializable]
public class TypeList {
	/// <summary>
	/// Explicit values so the inspector stores the intended sign.
	/// </summary>
	public enum gravityTypes { gravityIn = 1, gravityOut = -1 }; // re-typed as values to allow inspector call to work correctly...
}
