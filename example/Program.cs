// The example host: starts the game at level 0 and reads one command a line from standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		string saveFolder = System.Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		Host.Start(string.IsNullOrEmpty(saveFolder) ? "save" : saveFolder, 0);
		System.Console.WriteLine(Host.Screen());
		string line;
		while (!Host.Quit && (line = System.Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			System.Console.WriteLine(Host.Execute(line));
		}
	}
}
