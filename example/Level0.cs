// Level 0, the title menu: MainGUI with SaveLoad, the menu music and the scrolling background.
using UnityEngine;

public static partial class Levels
{
	static void Level0()
	{
		GameObject camera = Make.Obj("Main Camera", typeof(Camera));
		Make.Audio(camera, "MenuMusic", true);

		GameObject menu = Make.Obj("Menu", typeof(SaveLoad), typeof(MainGUI), typeof(SoundEffect));
		Make.Audio(menu, "Effects", false);
		menu.GetComponent<SoundEffect>().soundEffect = Make.Clip("Click");
		MainGUI gui = menu.GetComponent<MainGUI>();
		gui.skin = Make.Skin("Rank");
		gui.button = Make.Texture("Button");

		GameObject background = Make.Obj("Background", typeof(Renderer), typeof(BGScroller));
		background.GetComponent<BGScroller>().scrollSpeed = -70;
	}
}
