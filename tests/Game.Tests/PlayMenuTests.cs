/*
 * Covers what follows a game over, and the pause menu. After a survival game over, the record is
 * written to survival.xml. A campaign restart asks for a wave and checks it. The pause choices
 * change the time scale and the audio. The helpers seed and read the XML file directly, and reach
 * play either through the menus or with a profile that has already seen the intro. Some tests call
 * GameOver directly instead of playing until a hit.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class PlayMenuTests
{
	static List<SaveLoad.SurvivalScoreEntry> Records()
	{
		string path = Path.Combine(Session.Folder, "survival.xml");
		// A missing file reads as no records, which the cancel test relies on.
		if (!File.Exists(path)) return new List<SaveLoad.SurvivalScoreEntry>();
		using (FileStream f = File.OpenRead(path))
			return (List<SaveLoad.SurvivalScoreEntry>)new XmlSerializer(typeof(List<SaveLoad.SurvivalScoreEntry>)).Deserialize(f);
	}

	static void SeedRecords(params int[] scores)
	{
		List<SaveLoad.SurvivalScoreEntry> records = new List<SaveLoad.SurvivalScoreEntry>();
		foreach (int s in scores) records.Add(new SaveLoad.SurvivalScoreEntry { name = "R" + s, score = s });
		using (FileStream f = File.Create(Path.Combine(Session.Folder, "survival.xml")))
			new XmlSerializer(typeof(List<SaveLoad.SurvivalScoreEntry>)).Serialize(f, records);
	}

	static InGameGUI Survival()
	{
		Session.Do("click Iniciar o jogo", "click Sobrevivência", "wait 0.1");
		return Session.Find<InGameGUI>("GameMechanics");
	}

	static InGameGUI Campaign(int best)
	{
		SaveLoad.CampaignProfiles ana = Session.Profile("Ana", 0);
		ana.biggestWaveReached = best;
		ana.sawIntro = true;
		Session.Start(0, ana);
		// With sawIntro set, Play goes straight to level 3 rather than the story level, and the
		// 2.1 seconds cover the shop's fade before the switch.
		Session.Do("click Iniciar o jogo", "click Campanha", "click Ana", "press PlayButton", "wait 2.1");
		return Session.Find<InGameGUI>("GameMechanics");
	}

	[Fact]
	public void Job19_RecordAfterARealGameOverIsSavedAndListed()
	{
		Session.Start(0);
		Survival();
		Assert.Contains("[window] Salve o seu record!", Session.Do("wait 6.8", "drag 178 0", "wait 2"));
		Assert.Contains("[label] Game Over!", GUI.LastPass);
		Session.Do("type Joaquim Silva", "click Ok");
		// Joaquim Silva is cut to ten characters, as profile names are.
		Assert.Equal("Joaquim Si", Assert.Single(Records()).name);
		Session.Do("touch", "wait 0.1");
		Assert.Equal(0, Session.Find<InGameGUI>("GameMechanics").waveNumber);
		Assert.False(Session.Find<InGameGUI>("GameMechanics").gameOver);
		Session.Do("load 0");
		// The entry keeps score 0 and wave 1 from the game that ended, not wave 0 from the
		// restarted one.
		Assert.Contains("[box] Nome: Joaquim Si | Pontos: 0 | Onda: 1", Session.Do("click Records", "wait 1"));
	}

	[Fact]
	public void Job19_CancelSavesNothing()
	{
		Session.Start(0);
		Survival().GameOver();
		Session.Do("wait 0.1", "click Cancelar");
		Assert.Empty(Records());
		Assert.DoesNotContain("[window] Salve o seu record!", Session.Do("wait 0.1"));
	}

	[Fact]
	public void Record_InsertedByScoreTiesAheadAndSixteenKept()
	{
		Session.Start(0);
		SeedRecords(900, 500, 100);
		InGameGUI gui = Survival();
		gui.score = 500;
		gui.GameOver();
		Session.Do("wait 0.1", "type Novo", "click Ok");
		// Scores 900, 500 and 100 plus a new 500: the new entry goes ahead of the equal score.
		Assert.Equal(new[] { "R900", "Novo", "R500", "R100" }, Records().ConvertAll(r => r.name).ToArray());

		Session.Start(0);
		SeedRecords(16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1);
		gui = Survival();
		gui.score = 50;
		gui.GameOver();
		Session.Do("wait 0.1", "click Ok");
		List<SaveLoad.SurvivalScoreEntry> kept = Records();
		// With sixteen stored and 50 added, the list stays at sixteen and the lowest, 1, is
		// dropped, so 2 is last.
		Assert.Equal(16, kept.Count);
		Assert.Equal(50, kept[0].score);
		Assert.Equal(2, kept[15].score);
	}

	[Fact]
	public void Job20_CampaignRestartChecksTheWave()
	{
		Campaign(2).GameOver();
		Session.Do("wait 0.1");
		Assert.Contains("[window] Selecione a onda", Session.Do("touch", "wait 0.1"));
		// With a best wave of 2, wave 9 is refused; Ok goes back to the choice, and wave 1 is then
		// accepted.
		Assert.Contains("[window] Onda inválida!!", Session.Do("type 9", "click Ok"));
		Assert.Contains("[window] Selecione a onda", Session.Do("click Ok"));
		Session.Do("type 1", "click Ok", "wait 0.1");
		InGameGUI gui = Session.Find<InGameGUI>("GameMechanics");
		Assert.False(gui.gameOver);
		Assert.Equal(1, gui.waveNumber);
	}

	[Fact]
	public void Job21_PauseMenuChoices()
	{
		Campaign(0);
		string menu = Session.Do("click PauseButton");
		Assert.Contains("[window] Menu", menu);
		Assert.Contains("[button] Customização", menu);
		// Pausing stops time and audio; pressing PauseButton a second time restores both.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("[window] Deseja sair do jogo?", Session.Do("click Sair do jogo"));
		Session.Do("click Não");
		Assert.False(Engine.QuitRequested);
		Assert.Contains("[window] Deseja ir para o menu principal?", Session.Do("click Título"));
		Session.Do("click Não", "click PauseButton");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain("[window] Menu", Host.Screen());

		Session.Do("click PauseButton", "click Customização");
		Assert.Contains("[window] Deseja voltar para o laboratório da Spes?", Host.Screen());
		Session.Do("click Sim");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Pause_SurvivalHasNoCustomizationAndTitleOrQuitLeave()
	{
		Session.Start(0);
		Survival();
		Assert.DoesNotContain("Customização", Session.Do("click PauseButton"));
		Session.Do("click Título", "click Sim");
		Assert.Equal(0, Application.loadedLevel);
		Survival();
		Session.Do("click PauseButton", "click Sair do jogo", "click Sim");
		Assert.True(Engine.QuitRequested);
	}
}
