// Starts the game through the example's set-up in a temporary save folder and drives it with the
// example's commands. The engine is one static world, so tests run one at a time.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Session
{
	public static string Folder { get; private set; }

	/// <summary>A new save folder, optionally seeded with campaign profiles, and the game started at level.</summary>
	public static string Start(int level, params SaveLoad.CampaignProfiles[] profiles)
	{
		Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		if (profiles.Length > 0)
			using (FileStream f = File.Create(Path.Combine(Folder, "campaign.xml")))
				new XmlSerializer(typeof(List<SaveLoad.CampaignProfiles>)).Serialize(f, new List<SaveLoad.CampaignProfiles>(profiles));
		return Restart(level);
	}

	/// <summary>The program started again on the same save folder.</summary>
	public static string Restart(int level)
	{
		Engine.Output = null;
		SaveLoad.optionsConf = new SaveLoad.OptionsConf();
		Host.Start(Folder, level);
		return Host.Screen();
	}

	/// <summary>Runs the commands and returns the last screen.</summary>
	public static string Do(params string[] commands)
	{
		string screen = null;
		foreach (string c in commands) screen = Host.Execute(c);
		return screen;
	}

	public static SaveLoad.CampaignProfiles Profile(string name, int gold)
	{
		SaveLoad.CampaignProfiles p = new SaveLoad.CampaignProfiles { name = name, gold = gold };
		p.shipConf.Add(new SaveLoad.ShipConf { name = "Exorion895" });
		return p;
	}

	/// <summary>The profiles as saved on disk.</summary>
	public static List<SaveLoad.CampaignProfiles> Saved()
	{
		using (FileStream f = File.OpenRead(Path.Combine(Folder, "campaign.xml")))
			return (List<SaveLoad.CampaignProfiles>)new XmlSerializer(typeof(List<SaveLoad.CampaignProfiles>)).Deserialize(f);
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = Engine.FindAny(name);
		return go == null ? null : go.GetComponent<T>();
	}
}
