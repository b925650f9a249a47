// The host's part: registers the prefabs, builds each level's objects, turns typed commands into
// input and frames, and prints what the screen shows.
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Read from Engine.QuitRequested each time; Program's loop and UntilUsed stop running frames
	/// once it is true.
	/// </summary>
	public static bool Quit { get { return Engine.QuitRequested; } }

	/// <summary>A fresh start, as when the program starts: saves in saveFolder, at that level.</summary>
	public static void Start(string saveFolder, int level)
	{
		Engine.Reset();
		Application.persistentDataPath = System.IO.Path.GetFullPath(saveFolder);
		Engine.LevelBuilder = Levels.Build;
		Engine.Build(Prefabs.Register);
		Engine.LoadLevel(level);
		Engine.Frame();
	}

	/// <summary>
	/// Commands that queue GUI input end in UntilUsed, and the others run a frame and fall through
	/// to Screen; a missing object or an unknown command returns a short message without a frame.
	/// </summary>
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(' ');
		// rest is everything after the first space, kept whole for names with spaces: "click Main
		// Menu #2" gives "Main Menu #2", and a lone word gives an empty rest.
		string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length + 1) : string.Empty;
		switch (words[0])
		{
		case "load":
			Engine.LoadLevel(int.Parse(words[1]));
			Engine.Frame();
			break;
		case "wait":
			Engine.Run(Number(words[1]));
			break;
		case "click":
			int hash = rest.LastIndexOf(" #");
			// The last " #" splits off a number: "Main Menu #2" calls GUI.Click("Main Menu", 2),
			// and without it only the name is passed.
			if (hash >= 0) GUI.Click(rest.Substring(0, hash), int.Parse(rest.Substring(hash + 2)));
			else GUI.Click(rest);
			return UntilUsed();
		case "type":
			GUI.Type(rest);
			return UntilUsed();
		case "slide":
			GUI.Slide(int.Parse(words[1]), Number(words[2]));
			return UntilUsed();
		case "touch":
			// Without coordinates the touch lands at the screen's centre, halved in integers: 800
			// by 600 gives 400, 300.
			Vector2 at = words.Length >= 3 ? new Vector2(Number(words[1]), Number(words[2])) : new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
			Input.AddTouch(new Touch { position = at, phase = TouchPhase.Began });
			Engine.Frame();
			break;
		case "drag":
			// With a name and two numbers the object's drag handlers are called directly; with two
			// numbers alone a moved touch is queued, whose deltaPosition PlayerController.Update
			// turns into sideways motion.
			if (words.Length >= 4) Drag(words[1], new Vector2(Number(words[2]), Number(words[3])));
			else Input.AddTouch(new Touch { position = new Vector2(UnityEngine.Screen.width / 2, 100), deltaPosition = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Moved });
			Engine.Frame();
			break;
		case "press":
			GameObject pressed = GameObject.Find(rest);
			Button button = pressed == null ? null : pressed.GetComponent<Button>();
			if (button == null) return "no button " + rest;
			if (button.interactable && button.enabled) button.onClick.Invoke();
			Engine.Frame();
			break;
		case "set":
			GameObject named = GameObject.Find(words[1]);
			Text text = named == null ? null : named.GetComponent<Text>();
			if (text == null) return "no text " + words[1];
			// The text is what follows the name: "set GoldText 250 coins" gives "250 coins", and
			// "set GoldText" empties it.
			text.text = words.Length > 2 ? rest.Substring(words[1].Length + 1) : string.Empty;
			Engine.Frame();
			break;
		case "pick":
			HSVPicker picker = Object.FindObjectOfType<HSVPicker>();
			if (picker == null) return "no colour picker";
			Color color = new Color(Number(words[1]), Number(words[2]), Number(words[3]));
			picker.AssignColor(color);
			picker.onValueChanged.Invoke(color);
			Engine.Frame();
			break;
		case "show":
			if (words.Length > 1) return Show(rest);
			break;
		case "quit":
			Application.Quit();
			return string.Empty;
		default:
			return "unknown command: " + words[0];
		}
		return Screen();
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Runs frames until the queued GUI input is used (at most 5 s), then one more to show its effect.</summary>
	static string UntilUsed()
	{
		for (int i = 0; i < 250 && GUI.Pending && !Quit; i++) Engine.Frame();
		// Checked before ClearInput drops the input, so an unused input is reported rather than
		// lost.
		string missed = GUI.Pending ? "nothing took that input\n" : string.Empty;
		GUI.ClearInput();
		if (!Quit) Engine.Frame();
		return missed + Screen();
	}

	/// <summary>
	/// Calls every IDragHandler on the named object with only delta set, bypassing the event
	/// system; an unknown name does nothing, though Execute still runs a frame.
	/// </summary>
	static void Drag(string name, Vector2 delta)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) return;
		foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
			handler.OnDrag(new PointerEventData { delta = delta });
	}

	/// <summary>
	/// One line per item, two-space indented under the level heading; Texts that are disabled or
	/// fully transparent are left out, and newlines show as " | ".
	/// </summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("Level ").Append(Application.loadedLevel).Append(Quit ? " (quit)" : string.Empty).AppendLine();
		foreach (string item in GUI.LastPass) sb.Append("  ").AppendLine(item);
		foreach (Text text in Object.FindObjectsOfType<Text>())
			if (text.enabled && text.color.a > 0) sb.Append("  ").Append(text.name).Append(": ").AppendLine(text.text.Replace("\n", " | "));
		return sb.ToString().TrimEnd();
	}

	static string Show(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (go == null) return name + ": not found";
		Transform tr = go.transform;
		// Position, rotation and activity always appear; the clauses below are added only for the
		// components the object has.
		string line = name + ": position " + tr.position + ", rotation " + tr.eulerAngles + ", active " + go.activeInHierarchy;
		Graphic graphic = go.GetComponent<Graphic>();
		if (graphic != null) line += ", colour " + graphic.color;
		if (go.renderer != null) line += ", colour " + go.renderer.material.color + ", texture offset " + go.renderer.material.mainTextureOffset;
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) line += ", view " + camera.rect;
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) line += ", volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture) + (audio.isPlaying ? " playing" : " silent");
		return line;
	}
}
