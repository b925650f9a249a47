/*
 * Drives the title screen of level 0 through Session. Each test starts a new save folder and
 * clicks menu entries by their labels. It then checks the returned screen text, the loaded level,
 * static game fields, the options and the XML written to that folder. Session.Restart on the same
 * folder stands for a new run of the program, so a value seen after it was read back from disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Job01_MenuWindowsAndQuit()
	{
		Session.Start(0);
		Assert.Contains("[window] Selecione o modo de jogo", Session.Do("click Iniciar o jogo", "wait 1"));
		Assert.DoesNotContain("Selecione o modo de jogo", Session.Do("click Título", "wait 2"));
		Assert.Contains("[window] Deseja sair do jogo?", Session.Do("click Sair"));
		Assert.Contains("[button] Iniciar o jogo", Session.Do("click Não"));
		Assert.False(Engine.QuitRequested);
		Session.Do("click Sair", "click Sim");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Job02_SurvivalLoadsPlayAtWaveZero()
	{
		Session.Start(0);
		// Set to a stale value first, so the check below shows that choosing Survival resets it to
		// 0.
		InGameGUI.restartWave = 7;
		Session.Do("click Iniciar o jogo", "click Sobrevivência");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(-1, InGameGUI.gameMode);
		Assert.Equal(0, InGameGUI.restartWave);
	}

	[Fact]
	public void Job03_ProfilesAreCreatedRenamedDeletedAndKept()
	{
		Session.Start(0);
		// The typed name is cut to its first ten characters (Marcelinho), a new profile holds one
		// ship named Exorion895, and the cancelled Bia profile is never saved.
		Session.Do("click Iniciar o jogo", "click Campanha", "click Criar perfil", "type Marcelinho123", "click Ok");
		Session.Do("click Criar perfil", "type Bia", "click Cancelar");
		List<SaveLoad.CampaignProfiles> saved = Session.Saved();
		Assert.Single(saved);
		Assert.Equal("Marcelinho", saved[0].name);
		Assert.Equal("Exorion895", Assert.Single(saved[0].shipConf).name);

		Session.Restart(0);
		Session.Do("click Iniciar o jogo", "click Campanha", "click Editar perfil", "type Ana", "click Ok");
		Assert.Equal("Ana", Session.Saved()[0].name);
		Assert.Contains("[window] Certeza que deseja excluir este perfil?", Session.Do("click Deletar perfil"));
		Session.Do("click Não");
		Assert.Single(Session.Saved());
		Session.Do("click Deletar perfil", "click Sim");
		Assert.Empty(Session.Saved());
	}

	[Fact]
	public void Job03_ProfileButtonCapsBestWaveAndOpensTheShop()
	{
		SaveLoad.CampaignProfiles ana = Session.Profile("Ana", 0);
		ana.biggestWaveReached = 17;
		// Ana is listed second, so the checks on index 1 show that the clicked profile is the one
		// changed; her best wave of 17 is lowered to 14, both for the restart wave and on disk.
		Session.Start(0, Session.Profile("Bia", 0), ana);
		Session.Do("click Iniciar o jogo", "click Campanha", "click Ana");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, InGameGUI.gameMode);
		Assert.Equal(14, InGameGUI.restartWave);
		Assert.Equal(14, Session.Saved()[1].biggestWaveReached);
	}

	[Fact]
	public void Job04_RecordsListAtMostFifteen()
	{
		Session.Start(0);
		List<SaveLoad.SurvivalScoreEntry> records = new List<SaveLoad.SurvivalScoreEntry>();
		// Sixteen entries scored 100 down to 85; only fifteen rows are listed, so P15, the lowest,
		// is left out.
		for (int i = 0; i < 16; i++) records.Add(new SaveLoad.SurvivalScoreEntry { name = "P" + i, score = 100 - i, wave = i });
		using (FileStream f = File.Create(Path.Combine(Session.Folder, "survival.xml")))
			new XmlSerializer(typeof(List<SaveLoad.SurvivalScoreEntry>)).Serialize(f, records);
		Session.Restart(0);
		string screen = Session.Do("click Records", "wait 1");
		Assert.Contains("[box] Nome: P0 | Pontos: 100 | Onda: 0 | Quando:", screen);
		Assert.Contains("[box] 15°", screen);
		Assert.DoesNotContain("Nome: P15", screen);
		Assert.Contains("[button] Records", Session.Do("click Título", "wait 2"));
		Assert.DoesNotContain("[window] Records", Host.Screen());
	}

	[Fact]
	public void Job05_VolumesFollowTheSlidersAndAreSavedByTitle()
	{
		Session.Start(0);
		Session.Do("click Opções", "slide 0 0.25", "slide 1 0.5");
		Assert.Equal(0.25f, Session.Find<AudioSource>("Main Camera").volume);
		Session.Do("click Título");
		// Restart builds new options, so the 0.25 seen after it was saved to disk when the player
		// left through Título.
		Session.Restart(0);
		Assert.Equal(0.25f, Session.Find<AudioSource>("Main Camera").volume);
		Assert.Equal(0.5f, SaveLoad.optionsConf.effectsVolume);
	}

	[Fact]
	public void Job06_CreditsAndScrollingBackground()
	{
		Session.Start(0);
		Material background = Session.Find<Renderer>("Background").material;
		Session.Do("wait 1");
		Assert.True(background.mainTextureOffset.y < 0);
		Session.Do("click Créditos");
		Assert.Equal(2, Application.loadedLevel);
	}
}
