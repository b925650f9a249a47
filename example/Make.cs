// Helpers for the level builders: objects with components and inspector values, UI objects, clips.
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
	/// <summary>
	/// Parents first, then sets localPosition, so position is relative to the parent, or the world
	/// position when parent is null.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, Vector3 position, params System.Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	public static GameObject Obj(string name, params System.Type[] components)
	{
		return new GameObject(name, components);
	}

	/// <summary>A UI object filling its anchors in the parent's rect.</summary>
	public static GameObject UI(string name, Transform parent, params System.Type[] components)
	{
		// RectTransform leads the type list so the object is built with it in place of a plain
		// Transform.
		System.Type[] all = new System.Type[components.Length + 1];
		all[0] = typeof(RectTransform);
		components.CopyTo(all, 1);
		GameObject go = new GameObject(name, all);
		// SetParent with false keeps the local values instead of the world placement.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static Text Text(string name, Transform parent, string text)
	{
		Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent, Color color)
	{
		Image image = UI(name, parent, typeof(Image)).GetComponent<Image>();
		image.color = color;
		return image;
	}

	public static AudioClip Clip(string name)
	{
		// Named empties: the name is the only thing that tells one clip, sprite or texture from
		// another.
		return new AudioClip { name = name };
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	public static Texture Texture(string name)
	{
		return new Texture { name = name };
	}

	/// <summary>A skin whose custom styles carry these names, in order.</summary>
	public static GUISkin Skin(params string[] customStyles)
	{
		GUISkin skin = new GUISkin { name = "Skin" };
		skin.customStyles = new GUIStyle[customStyles.Length];
		// Style i takes the i-th name: in HudSkin, index 6 is "PauseButton".
		for (int i = 0; i < customStyles.Length; i++) skin.customStyles[i] = new GUIStyle(customStyles[i]);
		return skin;
	}

	public static AudioSource Audio(GameObject go, string clip, bool playOnAwake)
	{
		// Adds a new source on each call, so two calls on one object give it two sources.
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		source.playOnAwake = playOnAwake;
		return source;
	}
}
