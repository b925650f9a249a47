/*
 * Awake reads three XML files from Application.persistentDataPath into one static options object
 * and two instance lists. Each is written back whole only through its own Save method, so callers
 * change the public fields and then call the matching Save. Load and Save are generic over the
 * stored type, so each nested class needs public fields and a parameterless constructor for
 * XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the options, the campaign profiles and the survival records in XML files in
/// Application.persistentDataPath. They load in Awake; a missing file gives the defaults.
/// </summary>
public class SaveLoad : MonoBehaviour
{
	public class OptionsConf
	{
		public float musicVolume = 1;
		public float effectsVolume = 1;
	}

	public class ShipConf
	{
		public string name;
		/// <summary>
		/// Channels start at 1, which is opaque white, and XmlSerializer keeps these starting
		/// values for any channel missing from the file.
		/// </summary>
		public float r = 1, g = 1, b = 1, a = 1;
	}

	public class CampaignProfiles
	{
		public string name;
		public List<ShipConf> shipConf = new List<ShipConf>();
		public int currentShip, shot, speed, firerate, shield, exp, level, gold, biggestWaveReached;
		public bool sawIntro;
	}

	public class SurvivalScoreEntry
	{
		public string name;
		public int score, wave;
		public System.DateTime when;
	}

	/// <summary>
	/// Static so every level reads the volumes; never null.
	/// </summary>
	public static OptionsConf optionsConf = new OptionsConf();
	public List<CampaignProfiles> campaignProfiles = new List<CampaignProfiles>();
	public List<SurvivalScoreEntry> highScoresSurvival = new List<SurvivalScoreEntry>();

	const string optionsFile = "options.xml", campaignFile = "campaign.xml", survivalFile = "survival.xml";

	void Awake()
	{
		// Load returns null only when the file is absent. A file that is present but unreadable
		// throws out of Deserialize, and the lines after it then do not run.
		optionsConf = Load<OptionsConf>(optionsFile) ?? new OptionsConf();
		campaignProfiles = Load<List<CampaignProfiles>>(campaignFile) ?? new List<CampaignProfiles>();
		highScoresSurvival = Load<List<SurvivalScoreEntry>>(survivalFile) ?? new List<SurvivalScoreEntry>();
	}

	public void SaveOptionsConf()
	{
		Save(optionsFile, optionsConf);
	}

	public void SaveCampaignProfiles()
	{
		Save(campaignFile, campaignProfiles);
	}

	public void SaveSurvivalScores()
	{
		Save(survivalFile, highScoresSurvival);
	}

	static T Load<T>(string file) where T : class
	{
		string path = Path.Combine(Application.persistentDataPath, file);
		if (!File.Exists(path))
			return null;
		using (FileStream stream = File.OpenRead(path))
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
	}

	static void Save<T>(string file, T data)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		// File.Create empties an existing file first, so each save replaces the whole previous
		// content.
		using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, file)))
			new XmlSerializer(typeof(T)).Serialize(stream, data);
	}
}
