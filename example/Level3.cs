// Level 3, play: GameMechanics spawns the waves, InGameGUI draws the HUD and spawns the ship, the
// combat scripts ride on the prefabs (Prefabs.cs).
using UnityEngine;

public static partial class Levels
{
	static void Level3()
	{
		GameObject camera = Make.Obj("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		AudioSource music = Make.Audio(camera, "PlayMusic", true);
		// The boss's music: off until wave 15; the second part stays into the credits.
		AudioSource intro = Make.Audio(Make.Obj("MusicIntro"), "GolemIntro", true);
		intro.enabled = false;
		AudioSource part2 = Make.Audio(Make.Obj("MusicIntroPart2", typeof(DontDestroyOnLoad)), "GolemIntroPart2", false);
		part2.enabled = false;

		GameObject game = Make.Obj("GameMechanics", typeof(SaveLoad), typeof(GameMechanics), typeof(InGameGUI), typeof(SoundEffect), typeof(Console));
		game.tag = "GameMechanics";
		Make.Audio(game, "Effects", false);
		game.GetComponent<SoundEffect>().soundEffect = Make.Clip("Click");

		// Waves: wave+7 hazards 0.5 s apart (less from wave 2 on, by chance), 2.5 s between waves;
		// they start at z 50 across x -12..12 and reach the ship at z 3 in about 4 s.
		GameMechanics mechanics = game.GetComponent<GameMechanics>();
		mechanics.hazard = new GameObject[Prefabs.Hazards.Length];
		for (int i = 0; i < Prefabs.Hazards.Length; i++)
			mechanics.hazard[i] = Resources.Load("Prefabs/" + Prefabs.Hazards[i]) as GameObject;
		mechanics.spawnValues = new Vector3(12, 0, 50);
		mechanics.startSpawnWait = 0.5f;
		mechanics.waveWait = 2.5f;
		mechanics.musicSource = music;
		mechanics.golemIntroMusic = intro;
		mechanics.golemIntroMusicPart2 = part2;

		InGameGUI gui = game.GetComponent<InGameGUI>();
		gui.skin = HudSkin();
		gui.expBar = Make.Texture("ExpBar");
		gui.attention = Make.Texture("Attention");
		game.GetComponent<Console>().skin = HudSkin();

		GameObject background = Make.Obj("Background", null, new Vector3(0, -10, 40), typeof(Renderer), typeof(BGScroller));
		background.GetComponent<BGScroller>().scrollSpeed = -70;
	}

	/// <summary>Styles 1 and 8 are the campaign and survival panels, 6 the pause button.</summary>
	static GUISkin HudSkin()
	{
		return Make.Skin("Window", "CampaignPanel", "Label", "Wave", "Score", "Gold", "PauseButton", "Exp", "SurvivalPanel");
	}
}
