// Level 5, the social network plugin's test screen.
public static partial class Levels
{
	static void Level5()
	{
	}
}
