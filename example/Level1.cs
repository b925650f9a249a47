// Level 1, the ship shop: CustomizeController's uGUI screen.
public static partial class Levels
{
	static void Level1()
	{
	}
}
