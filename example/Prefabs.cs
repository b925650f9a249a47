// The prefabs that Resources.Load names and the play level's inspector values point at.
public static class Prefabs
{
	public static void Register()
	{
	}
}
