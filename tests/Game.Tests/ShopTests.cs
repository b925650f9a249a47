/*
 * Tests the shop level, mostly opened straight at level 1 with a prepared profile. It covers the
 * profile shown on entry, tabs and prices, and buying power-ups, colours and ships. It also covers
 * the refusals with their warning panel, and leaving by Play or Back. Screens are read as "Name:
 * text" lines and item buttons through their first two Text children, and outcomes are checked
 * against campaign.xml.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	const string NoGold = "WarningText: Você não possui moedas suficientes para realizar esta compra.";

	/// <summary>The shop opened on this profile, as the profile's button in level 0 opens it.</summary>
	static string Shop(SaveLoad.CampaignProfiles profile)
	{
		// Start(1) skips the menu, so the static game mode and restart wave are set here first.
		InGameGUI.gameMode = 0;
		InGameGUI.restartWave = profile.biggestWaveReached;
		Session.Start(1, profile);
		return Session.Do("wait 0.1");
	}

	static SaveLoad.CampaignProfiles Ana(int gold, int speed, int firerate, int shield, int shot)
	{
		SaveLoad.CampaignProfiles p = Session.Profile("Ana", gold);
		p.speed = speed; p.firerate = firerate; p.shield = shield; p.shot = shot;
		return p;
	}

	static bool Active(string name) { return Engine.FindAny(name).activeSelf; }

	/// <summary>An item button's Name and Price texts.</summary>
	static string Item(string button)
	{
		Text[] texts = Engine.FindAny(button).GetComponentsInChildren<Text>();
		// Name and price joined, e.g. "Velocidade 3 30".
		return texts[0].text + " " + texts[1].text;
	}

	[Fact]
	public void Job07_OpeningShowsProfile()
	{
		SaveLoad.CampaignProfiles p = Session.Profile("Ana", 500);
		p.level = 2; p.biggestWaveReached = 17; p.shipConf[0].r = 0.5f;
		Session.Start(0, p);
		string screen = Session.Do("click Iniciar o jogo", "click Campanha", "click Ana", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("LevelText: Nivel: 2", screen);
		Assert.Contains("GoldText: 500", screen);
		// A best wave of 17 is offered as 14, the top of the choice; the unset green and blue come
		// out as 1, giving (0.5, 1, 1).
		Assert.Contains("WaveInput: 14", screen);
		Assert.Contains("WaveInfo: Selecione uma onda entre 0 e 14:", screen);
		Assert.True(Active("Exorion895"));
		Assert.False(Active("Porticus"));
		Assert.True(Session.Find<Renderer>("Exorion895").material.color == new Color(0.5f, 1, 1));
		Assert.Equal(0.9f, Session.Find<Camera>("Main Camera").rect.width, 3);
	}

	[Fact]
	public void Job08_TabsShowOneTabAndNextLevelPrices()
	{
		Shop(Ana(100, 2, 2, 0, 0));
		string[] buttons = { "ShipsTabButton", "PowerUpsTabButton", "TextureTabButton", "ColorTabButton" };
		string[] tabs = { "ShipsTab", "PowerUpsTab", "TextureTab", "BuyColorScrollView" };
		for (int i = 3; i >= 0; i--)
		{
			Session.Do("press " + buttons[i]);
			for (int j = 0; j < 4; j++) Assert.Equal(i == j, Active(tabs[j]));
			if (i == 1)
			{
				// With speed and fire rate at level 2, the next level, 3, costs 10 and 12 per
				// level: 30 and 36.
				Assert.Equal("Velocidade 3 30", Item("SpeedButton"));
				Assert.Equal("Taxa de disparos 3 36", Item("FireRateButton"));
			}
		}
	}

	[Fact]
	public void Job09_PowerUpPurchaseLowersGoldAndRaisesLevel()
	{
		Shop(Ana(25, 0, 0, 0, 0));
		string screen = Session.Do("press PowerUpsTabButton", "press SpeedButton", "press BuyButton");
		// Speed level 1 costs 10, taking 25 to 15; level 2 then costs 20, more than 15, so the
		// second buy is refused and the save is unchanged.
		Assert.Contains("GoldText: 15", screen);
		Assert.Equal("Velocidade 2 20", Item("SpeedButton"));
		Assert.Equal(15, Session.Saved()[0].gold);
		Assert.Equal(1, Session.Saved()[0].speed);
		Assert.Contains(NoGold, Session.Do("press BuyButton"));
		Assert.Equal(1, Session.Saved()[0].speed);
	}

	[Fact]
	public void Job10_ColourBoughtThenPickedAndSavedOnBack()
	{
		Shop(Session.Profile("Ana", 20));
		// A colour costs 15 of the 20 gold; the picked colour is written when Back leaves for
		// level 0.
		Assert.Contains("GoldText: 5", Session.Do("press ColorTabButton", "press BuyColorButton"));
		Assert.Equal(5, Session.Saved()[0].gold);
		Assert.True(Active("ColorScrollView"));
		Session.Do("pick 1 0 0");
		Assert.True(Session.Find<Renderer>("Exorion895").material.color == Color.red);
		Session.Do("press BackButton");
		Assert.Equal(0, Application.loadedLevel);
		SaveLoad.ShipConf ship = Session.Saved()[0].shipConf[0];
		Assert.Equal(new float[] { 1, 0, 0 }, new float[] { ship.r, ship.g, ship.b });
	}

	[Fact]
	public void Job11_ShipAsksWhenColourBoughtThenBuysAndEquips()
	{
		SaveLoad.CampaignProfiles red = Session.Profile("Ana", 200);
		red.shipConf[0].g = red.shipConf[0].b = 0;
		Shop(red);
		Session.Do("press ColorTabButton", "press BuyColorButton", "press ShipsTabButton");
		// With a bought colour on show, choosing another ship first asks for confirmation; No
		// keeps the current ship.
		Assert.Contains("ConfirmationQuestion: Selecionar outra nave", Session.Do("press PorticusButton"));
		Session.Do("press NoButton");
		Assert.False(Active("Porticus"));
		string screen = Session.Do("press PorticusButton", "press YesButton");
		Assert.True(Active("Porticus"));
		Assert.False(Active("Exorion895"));
		Assert.Contains("BuyButtonText: Comprar", screen);
		screen = Session.Do("press BuyButton");
		// The ship costs 150 of the 185 left after the colour; buying does not equip it, and a
		// second press of the same button does.
		Assert.Contains("GoldText: 35", screen);
		Assert.Contains("BuyButtonText: Equipar", screen);
		Assert.Equal("Porticus", Session.Saved()[0].shipConf[1].name);
		Assert.Equal(0, Session.Saved()[0].currentShip);
		Session.Do("press BuyButton");
		Assert.Equal(1, Session.Saved()[0].currentShip);
		// The equipped ship keeps its own colour, not the one shown before it.
		Session.Do("press BackButton");
		Assert.Equal(1f, Session.Saved()[0].shipConf[1].g);
		Assert.Equal(0f, Session.Saved()[0].shipConf[0].g);
	}

	[Fact]
	public void Job12_PlayFadesIntoStoryOnceThenPlayAndBackGoesToMenu()
	{
		SaveLoad.CampaignProfiles p = Session.Profile("Ana", 0);
		p.biggestWaveReached = 5;
		Shop(p);
		RectTransform panel = Session.Find<RectTransform>("WavePanel");
		Session.Do("press StartButton", "wait 0.5");
		// Half a second after Start, the wave panel's top offset has moved above 140.
		Assert.True(panel.offsetMax.y > 140);
		Assert.Contains("WarningText: Digite uma onda entre 0 e 5.", Session.Do("set WaveInput", "press PlayButton"));
		Session.Do("press OkButton", "set WaveInput 3", "press PlayButton", "wait 1");
		Assert.True(Session.Find<Image>("FadeOut").enabled);
		Assert.True(Session.Find<Image>("FadeOut").color.a > 0.9f);
		Assert.True(Session.Find<AudioSource>("CameraCanvas").volume < 0.1f);
		Session.Do("wait 1");
		// The first Play fades out picture and sound and, as the intro was not seen, loads the
		// story level 4 with the chosen wave and saves the intro as seen; after that, Play goes to
		// level 3.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(3, InGameGUI.restartWave);
		Assert.True(Session.Saved()[0].sawIntro);
		Session.Restart(1);
		Session.Do("wait 0.1", "press PlayButton", "wait 2");
		Assert.Equal(3, Application.loadedLevel);
		Session.Restart(1);
		Session.Do("press BackButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	// The rules the purchases rest on.

	[Fact]
	public void Refusal_DisablesEveryOtherButtonUntilOk()
	{
		Shop(Session.Profile("Ana", 10));
		Assert.Contains(NoGold, Session.Do("press ColorTabButton", "press BuyColorButton"));
		Button[] buttons = Object.FindObjectsOfType<Button>();
		// While the warning shows, only OkButton can be pressed, so Back and the tab press below
		// change nothing.
		Assert.All(buttons, b => Assert.Equal(b.name == "OkButton", b.interactable));
		Session.Do("press BackButton", "press ShipsTabButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Active("BuyColorScrollView"));
		Session.Do("press OkButton");
		Assert.False(Active("WarningsPanel"));
		Assert.All(buttons, b => Assert.True(b.interactable));
	}

	[Fact]
	public void Refusal_SpeedAndFireRateStopAtLevelFive()
	{
		Shop(Ana(500, 5, 4, 0, 0));
		Session.Do("press PowerUpsTabButton");
		Assert.Equal("Velocidade 10", Item("SpeedButton"));
		Assert.Contains("WarningText: Voce já possui o nível máximo de velocidade.", Session.Do("press SpeedButton", "press BuyButton"));
		Session.Do("press OkButton", "press FireRateButton", "press BuyButton");
		Assert.Equal("Taxa de disparos 60", Item("FireRateButton"));
		Assert.Contains("WarningText: Voce já possui o nível máximo de taxa de disparos.", Session.Do("press BuyButton"));
		Assert.Equal(5, Session.Saved()[0].firerate);
		// Fire rate level 5 costs 60, the only purchase, taking 500 to 440; level 5 is the most
		// for both speed and fire rate.
		Assert.Equal(440, Session.Saved()[0].gold);
	}

	[Fact]
	public void Refusal_ShieldSellsOnce()
	{
		Shop(Ana(500, 0, 0, 0, 0));
		Session.Do("press PowerUpsTabButton", "press ShieldButton", "press BuyButton");
		Assert.Contains("WarningText: Voce já possui escudo.", Session.Do("press BuyButton"));
		Assert.Equal(1, Session.Saved()[0].shield);
		// The shield costs 50 and can be owned only once.
		Assert.Equal(450, Session.Saved()[0].gold);
	}

	[Fact]
	public void Refusal_ShotAlreadyInUse()
	{
		Shop(Ana(500, 0, 0, 0, 2));
		const string inUse = "WarningText: Voce já está usando esse tipo de disparo.";
		// Shot 2 is the homing missile, so buying it again is refused; spiral (1) and simple (0)
		// then cost 60 between them.
		Assert.Contains(inUse, Session.Do("press PowerUpsTabButton", "press HomingMissileButton", "press BuyButton"));
		Session.Do("press OkButton", "press SpiralShotButton", "press BuyButton");
		Assert.Equal(1, Session.Saved()[0].shot);
		Assert.Contains(inUse, Session.Do("press BuyButton"));
		Session.Do("press OkButton", "press SimpleShotButton", "press BuyButton");
		Assert.Equal(0, Session.Saved()[0].shot);
		Assert.Equal(440, Session.Saved()[0].gold);
	}

	[Fact]
	public void Colour_PickSavedWhenColourViewIsShown()
	{
		Shop(Session.Profile("Ana", 100));
		Session.Do("press ColorTabButton", "press BuyColorButton", "pick 0 0 1");
		Assert.Equal(1, Session.Saved()[0].shipConf[0].r);
		Session.Do("press ColorTabButton");
		// The pick is not saved at once: red stays at the default 1 until the colour tab is
		// pressed again, which writes (0, 0, 1).
		Assert.Equal(0, Session.Saved()[0].shipConf[0].r);
		Assert.Equal(1, Session.Saved()[0].shipConf[0].b);
	}
}
