// Level 4, the story: HistoryControl types its texts over the star fields, moving the camera.
using UnityEngine;
using UnityEngine.UI;

public static partial class Levels
{
	/// <summary>
	/// The camera starts at these coordinates; HistoryControl gets its transform to move, along
	/// with the text to type into, the fade panel, the click clip and the music source.
	/// </summary>
	static void Level4()
	{
		GameObject camera = Make.Obj("Main Camera", null, new Vector3(-15.78f, 55.284f, 98.565f), typeof(Camera));
		AudioSource music = Make.Audio(camera, "HistoryMusic", true);
		Make.Obj("CameraBackground", typeof(Camera));

		Transform canvas = Make.UI("Canvas", null, typeof(Canvas)).transform;
		Text text = Make.Text("HistoryText", canvas, string.Empty);
		Image fade = Make.Image("PanelFadeOut", canvas, Color.black);

		GameObject story = Make.Obj("History", typeof(HistoryControl));
		// The source on History carries the Typing clip, apart from the Click clip given as
		// MeuAudio.
		Make.Audio(story, "Typing", false);
		HistoryControl history = story.GetComponent<HistoryControl>();
		history.MinhaCamera = camera.transform;
		history.MeuTexto = text;
		history.PanelFadeOut = fade;
		history.MeuAudio = Make.Clip("Click");
		history.MusicBackground = music;

		// Both fields scroll at 0.05; Stars2 starts further out, at z 50.
		Make.Obj("Stars", null, new Vector3(0, 1.669092f, 8.819192f), typeof(infinite_stars)).GetComponent<infinite_stars>().Speed = 0.05f;
		Make.Obj("Stars2", null, new Vector3(0, 0, 50), typeof(infinite_stars2)).GetComponent<infinite_stars2>().Speed = 0.05f;
	}
}
