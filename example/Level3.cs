// Level 3, play: GameMechanics, InGameGUI and the combat scripts.
public static partial class Levels
{
	static void Level3()
	{
	}
}
