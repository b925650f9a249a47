// The level builders: each makes its scene's objects (blank placeholders, no art) with the
// inspector values the scripts need. 0 title menu, 1 ship shop, 2 credits, 3 play, 4 story,
// 5 the social network plugin's test screen.
public static partial class Levels
{
	public static void Build(int level)
	{
		switch (level)
		{
		case 0: Level0(); break;
		case 1: Level1(); break;
		case 2: Level2(); break;
		case 3: Level3(); break;
		case 4: Level4(); break;
		case 5: Level5(); break;
		}
	}
}
