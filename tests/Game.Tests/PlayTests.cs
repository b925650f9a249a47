/*
 * Plays levels through the same Session commands and checks the play itself: wave timing and
 * hazard kinds, the ship built from a profile, pick-ups, combat, the shield, the boss wave,
 * power-up drops, scoring, levelling and the object pool. Spawn takes objects from ObjectPool, so
 * every test that spawns also uses pooling. Active finds objects by exact name, which pooled
 * objects keep. Timing comes from wait commands, so each check holds at a set number of seconds
 * into the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	static GameObject Prefab(string name) { return Resources.Load("Prefabs/" + name) as GameObject; }

	/// <summary>A prefab from the pool, placed and woken as the scripts do it.</summary>
	static GameObject Spawn(string name, Vector3 at, float yaw = 0)
	{
		// The last argument false hands the object out inactive, as the pool test shows, so it is
		// woken here.
		GameObject go = ObjectPool.instance.GetObjectForType(Prefab(name), at, Quaternion.Euler(0, yaw, 0), false);
		go.SetActive(true);
		return go;
	}

	static List<GameObject> Active(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) if (t.name == name) found.Add(t.gameObject);
		return found;
	}

	static InGameGUI Survival()
	{
		Session.Start(0);
		Session.Do("click Iniciar o jogo", "click Sobrevivência");
		return Session.Find<InGameGUI>("GameMechanics");
	}

	/// <summary>The profile chosen in the menu, then Play in the shop (the intro already seen).</summary>
	static InGameGUI Campaign(SaveLoad.CampaignProfiles profile)
	{
		profile.sawIntro = true;
		Session.Start(0, profile);
		Session.Do("click Iniciar o jogo", "click Campanha", "click " + profile.name, "press PlayButton", "wait 2.1");
		Assert.Equal(3, Application.loadedLevel);
		return Session.Find<InGameGUI>("GameMechanics");
	}

	[Fact]
	public void Job15_WavesComeAndThePanelCountsThem()
	{
		InGameGUI gui = Survival();
		Assert.Equal(3, Application.loadedLevel);
		Session.Do("wait 2");
		Assert.Contains("[label] 0", GUI.LastPass);
		Session.Do("wait 1");
		Assert.Contains("[label] Onda", GUI.LastPass);
		Assert.Contains("[label] 1", GUI.LastPass);
		// Wave 1 is under way after three seconds with eight hazards; PlanetRed appears only once
		// wave 3 has begun.
		Assert.Equal(8, Session.Find<GameMechanics>("GameMechanics").hazardCount);
		Assert.NotEmpty(Active("Asteroid"));
		Session.Do("wait 7");
		Assert.Contains("[label] 2", GUI.LastPass);
		Assert.Empty(Active("PlanetRed"));
		Session.Do("wait 6");
		Assert.Equal(3, gui.waveNumber);
		Assert.NotEmpty(Active("PlanetRed"));
	}

	[Fact]
	public void Job16_ShipFromTheProfileFiresMovesAndTakesPickUps()
	{
		SaveLoad.CampaignProfiles p = Session.Profile("Ana", 5);
		p.shipConf.Add(new SaveLoad.ShipConf { name = "Porticus", r = 1, g = 0, b = 0 });
		p.currentShip = 1;
		p.shot = 1;
		p.speed = 2;
		p.firerate = 1;
		p.shield = 1;
		Campaign(p);
		GameObject ship = Engine.FindAny("Porticus_Low");
		Assert.Equal(Color.red, ship.GetComponent<Renderer>().material.color);
		Assert.True(ship.transform.FindChild("Shield").gameObject.activeSelf);
		SaveLoad.CampaignProfiles saved = Session.Saved()[0];
		// The upgrades bought in the shop are spent when the game starts: all four go back to 0 on
		// disk, while the ship still has the red colour, the shield and the spiral shot.
		Assert.Equal(0, saved.shot + saved.speed + saved.firerate + saved.shield);
		Session.Do("wait 0.5");
		Assert.NotEmpty(Active("SpiralShot"));
		Assert.Empty(Active("Bolt"));

		Session.Do("drag 100 0");
		// Ship speed is 2.5 plus 0.5 per speed level, times 0.02 per dragged pixel: 100 × (2.5 + 2
		// × 0.5) × 0.02 = 7.
		Assert.Equal(100 * (2.5f + 2 * 0.5f) * 0.02f, ship.transform.position.x, 3);

		Spawn("Gold", ship.transform.position + new Vector3(0, 0, 3), 180);
		Spawn("PowerUpSpeed", ship.transform.position + new Vector3(0, 0, 3), 180);
		Session.Do("wait 1");
		Assert.Equal(6, Session.Saved()[0].gold);
		Assert.Contains("[label] 6", GUI.LastPass);
		// Gold adds 1 to the 5 owned and is saved; the speed pick-up lifts the level from 2 to 3,
		// giving 2.5 + 1.5 = 4.
		Assert.Equal(2.5f + 3 * 0.5f, ship.GetComponent<PlayerController>().speed);

		Session.Do("wait 6");
		Assert.Equal(1, Session.Saved()[0].biggestWaveReached);
	}

	[Fact]
	public void Job17_CombatScoresDeflectsPushesPullsDodgesFiresAndPools()
	{
		InGameGUI gui = Survival();
		Transform ship = Engine.FindAny("Exorion895_Low").transform;
		GameObject big = Spawn("BigAsteroid", new Vector3(0, 0, 30));
		GameObject meteor = Spawn("DeflectiveMeteor", new Vector3(8, 0, 20));
		GameObject enemy = Spawn("EnemyShip", new Vector3(-8, 0, 40));
		Spawn("Bolt", new Vector3(8, 0, 10));
		Session.Do("wait 0.3");
		// A bolt sent back by the deflective meteor moves in −z faster than 70, and the meteor
		// itself stays active.
		Assert.Contains(Active("Bolt"), b => b.GetComponent<Rigidbody>().velocity.z < -70);
		Assert.True(meteor.activeSelf);
		Session.Do("wait 1.7");
		Assert.False(big.activeSelf);
		// The big asteroid, shot down by the ship's fire, scores 40.
		Assert.Equal(40, gui.score);
		Assert.Contains("[label] 40", GUI.LastPass);
		Assert.NotEmpty(Active("BigAsteroidExplosion"));

		Spawn("MineExplosion", ship.position + new Vector3(3, 0, 0));
		Session.Do("wait 0.3");
		float x = ship.position.x;
		// A mine explosion three units to the right pushes the ship left past x = −1, and a red
		// planet far to the right then pulls it back.
		Assert.True(x < -1);
		Spawn("PlanetRed", new Vector3(36, -74.264f, 3));
		Session.Do("wait 0.5");
		Assert.True(ship.position.x > x);

		Assert.Empty(Active("BigAsteroidExplosion"));
		Assert.True(enemy.transform.position.x > -8);
		Assert.NotEmpty(Active("EnemyShot"));
		Session.Do("wait 4");
		Assert.False(enemy.activeSelf);
		Assert.False(meteor.activeSelf);
	}

	[Fact]
	public void Job18_ShieldSpendsItselfThenAHitEndsTheGame()
	{
		InGameGUI gui = Survival();
		GameObject ship = Engine.FindAny("Exorion895_Low");
		GameObject shield = ship.transform.FindChild("Shield").gameObject;
		Spawn("PowerUpShield", ship.transform.position + new Vector3(0, 0, 2), 180);
		Session.Do("wait 0.3");
		Assert.True(shield.activeSelf);
		// A shot sent back by a deflective meteor spends the shield and nothing more.
		Spawn("SpiralShot", ship.transform.position + new Vector3(0, 0, 2), 180);
		Session.Do("wait 0.1");
		Assert.False(shield.activeSelf);
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));
		Spawn("PowerUpShield", ship.transform.position + new Vector3(0, 0, 2), 180);
		Session.Do("wait 0.3");
		GameObject big = Spawn("BigAsteroid", ship.transform.position + new Vector3(0, 0, 2));
		Session.Do("wait 0.1");
		Assert.False(big.activeSelf);
		Assert.False(shield.activeSelf);
		Assert.True(ship.activeSelf);
		// A shielded collision removes both the asteroid and the shield while the ship survives;
		// the next hit, with no shield, ends the game.
		Assert.False(gui.gameOver);
		GameObject shot = Spawn("EnemyShot", ship.transform.position + new Vector3(0, 0, 0.5f));
		string screen = Session.Do("wait 0.1");
		Assert.False(shot.activeSelf);
		Assert.False(ship.activeSelf);
		Assert.NotEmpty(Active("PlayerExplosion"));
		Assert.Contains("Game Over!", screen);
		Assert.Contains("Toque na tela para reiniciar", screen);
	}

	[Fact]
	public void Job22_BossWarningMusicBossAndCredits()
	{
		SaveLoad.CampaignProfiles p = Session.Profile("Ana", 5);
		p.biggestWaveReached = 14;
		InGameGUI gui = Campaign(p);
		Assert.Equal(14, gui.waveNumber);
		AudioSource music = Session.Find<AudioSource>("Main Camera");
		Transform ship = Engine.FindAny("Exorion895_Low").transform;
		Session.Do("wait 8.2");
		Assert.Contains("[texture] Attention", GUI.LastPass);
		Session.Do("wait 1", "drag 100 0");
		// During the boss warning, dragging does not move the ship, and the music is turned down.
		Assert.Equal(0, ship.position.x);
		Assert.True(music.volume < 0.6f);
		Session.Do("wait 1.5");
		Assert.DoesNotContain("[texture] Attention", GUI.LastPass);
		Assert.Contains("[label] 15", GUI.LastPass);
		Assert.NotEmpty(Active("Golem"));
		Assert.DoesNotContain(Active("Bolt"), b => b.transform.position.z < 20);
		Assert.True(Session.Find<AudioSource>("MusicIntro").isPlaying);
		Session.Do("wait 17.5");
		// About 28 seconds into wave 14 the level is still 3; one second later the credits level 2
		// loads, with its own music and a fade from black.
		Assert.Equal(3, Application.loadedLevel);
		Session.Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Session.Find<AudioSource>("MusicIntroPart2").isPlaying);
		Image fade = Session.Find<Image>("FadeOut");
		Assert.Equal(Color.black, fade.color);
		Session.Do("wait 3");
		Assert.True(fade.color.a < 0.5f);
	}

	/// <summary>
	/// Roll 99.2 gives speed from wave 1 but nothing at wave 0; 98.9 gives a spiral shot from wave
	/// 10; 98.6 gives a homing missile from wave 20; 80 gives gold except in survival (mode −1); 60
	/// gives nothing.
	/// </summary>
	[Theory]
	[InlineData(99.2f, 1, 0, "PowerUpSpeed")]
	[InlineData(99.5f, 1, -1, "PowerUpFireRate")]
	[InlineData(99.8f, 1, 0, "PowerUpShield")]
	[InlineData(99.2f, 0, 0, null)]
	[InlineData(98.9f, 10, 0, "SpiralShotPickUp")]
	[InlineData(98.9f, 9, 0, null)]
	[InlineData(98.6f, 20, 0, "HomingMissileUp")]
	[InlineData(98.6f, 19, 0, null)]
	[InlineData(80f, 1, 0, "Gold")]
	[InlineData(80f, 1, -1, null)]
	[InlineData(60f, 20, 0, null)]
	public void DropPowerUp_BandsByRollWaveAndMode(float roll, int wave, int mode, string dropped)
	{
		InGameGUI gui = Survival();
		gui.waveNumber = wave;
		InGameGUI.gameMode = mode;
		GameObject destroyed = Spawn("Asteroid", new Vector3(0, 0, 40));
		// Seeds are tried until System.Random's first draw, times 100, lies within 0.1 of the
		// wanted roll; the test assumes that Random.InitState with that seed makes the game's next
		// draw the same.
		int seed = 0;
		while (System.Math.Abs(100 * (float)new System.Random(seed).NextDouble() - roll) > 0.1f) seed++;
		Random.InitState(seed);
		DestroyByContact.DropPowerUp(destroyed.transform, gui);
		string[] pickUps = { "PowerUpSpeed", "PowerUpFireRate", "PowerUpShield", "SpiralShotPickUp", "HomingMissileUp", "Gold" };
		foreach (string name in pickUps)
			Assert.Equal(name == dropped ? 1 : 0, Active(name).Count);
		if (dropped != null) Assert.True(Active(dropped)[0].GetComponent<Rigidbody>().velocity.z < 0);
	}

	[Fact]
	public void LifeAndScore_HitsCountDownAndOnlyPlayerShotsScore()
	{
		InGameGUI gui = Survival();
		// The ship's own fire is stopped, so only the bolts spawned here hit the asteroid.
		Engine.FindAny("Exorion895_Low").GetComponent<PlayerController>().StopFire();
		GameObject big = Spawn("BigAsteroid", new Vector3(6, 0, 40));
		DestroyByContact life = big.GetComponent<DestroyByContact>();
		for (int hit = 1; hit <= 3; hit++)
		{
			Spawn("Bolt", big.transform.position);
			Session.Do("wait 0.04");
			Assert.Equal(4 - hit, life.life);
		}
		Assert.Equal(0, gui.score);
		Spawn("Bolt", big.transform.position);
		Session.Do("wait 0.04");
		Assert.False(big.activeSelf);
		Assert.Equal(40, gui.score);
		// Life starts at 4 and drops by one per bolt; the fourth hit destroys the asteroid, scores
		// 40 and puts life back to 4, ready for reuse from the pool.
		Assert.Equal(4, life.life);
		GameObject rock = Spawn("Asteroid", new Vector3(-6, 0, 40));
		Spawn("EnemyShot", rock.transform.position);
		Session.Do("wait 0.04");
		Assert.False(rock.activeSelf);
		// A rock destroyed by an enemy shot adds no score.
		Assert.Equal(40, gui.score);
	}

	[Fact]
	public void LevelUp_At500TimesTwoToTheLevel()
	{
		InGameGUI gui = Campaign(Session.Profile("Ana", 0));
		// The threshold is 500 × 2^level and leftover exp carries on. 499 stays at level 0. One
		// more reaches 500, giving level 1 with 0 left. Then 1500 passes the 1000 needed for level
		// 2, leaving 500 of the next 2000.
		gui.AddExpScore(499);
		Assert.Equal(0, gui.level);
		gui.AddExpScore(1);
		Assert.Equal(1, gui.level);
		Assert.Equal(0, gui.score);
		gui.AddExpScore(1500);
		Assert.Equal(2, gui.level);
		Assert.Equal(500, gui.score);
		Assert.Equal(2, Session.Saved()[0].level);
		Assert.Equal(500, Session.Saved()[0].exp);
		Session.Do("wait 0.1");
		Assert.Contains("[label] 500/2000", GUI.LastPass);
		Assert.Contains("[label] Nível: 2", GUI.LastPass);
	}

	[Fact]
	public void ObjectPool_ReusesByPrefabAndMoverSpeedGoesBack()
	{
		Survival();
		ObjectPool pool = ObjectPool.instance;
		GameObject rock = pool.GetObjectForType(Prefab("Asteroid"), new Vector3(1, 0, 40), Quaternion.identity, false);
		Assert.Equal("Asteroid", rock.name);
		Assert.False(rock.activeSelf);
		// Lowered from −12 to −13; waking the object gives its rigidbody that z velocity, and
		// pooling and reuse put the speed back to −12.
		rock.GetComponent<Mover>().speed -= 1;
		rock.SetActive(true);
		Assert.Equal(-13, rock.GetComponent<Rigidbody>().velocity.z);
		pool.PoolObject(rock);
		Assert.False(rock.activeSelf);
		Assert.Same(rock, pool.GetObjectForType(Prefab("Asteroid"), new Vector3(2, 0, 30), Quaternion.identity, false));
		Assert.Equal(new Vector3(2, 0, 30), rock.transform.position);
		Assert.Equal(-12, rock.GetComponent<Mover>().speed);
		// The only pooled Asteroid is already handed out, so a second request makes a new one; a
		// Mine comes from its own prefab.
		Assert.NotSame(rock, pool.GetObjectForType(Prefab("Asteroid"), Vector3.zero, Quaternion.identity, false));
		Assert.Equal("Mine", pool.GetObjectForType(Prefab("Mine"), Vector3.zero, Quaternion.identity, false).name);
	}

	[Fact]
	public void HazardBands_KindsAndSpeedByWave()
	{
		foreach (int start in new[] { 3, 9 })
		{
			SaveLoad.CampaignProfiles p = Session.Profile("Ana", 0);
			p.biggestWaveReached = start;
			InGameGUI gui = Campaign(p);
			SortedSet<string> kinds = new SortedSet<string>();
			float asteroidSpeed = 0;
			for (int frame = 0; frame < 1000; frame++)
			{
				Session.Do("wait 0.02");
				// Frames of 0.02 seconds are watched until the wave number passes start + 1.
				if (gui.waveNumber > start + 1) break;
				foreach (string name in Prefabs.Hazards)
					foreach (GameObject go in Active(name))
					{
						kinds.Add(name);
						if (name == "Asteroid") asteroidSpeed = go.GetComponent<Mover>().speed;
					}
			}
			kinds.Remove("PlanetRed");
			Assert.Equal(start < 5 ? new[] { "Asteroid" } : new[] { "Asteroid", "EnemyShip", "Mine" }, kinds);
			// Starting at wave 3 only asteroids come; from wave 9, enemy ships and mines join. The
			// asteroid seen last moves at −12 − 0.05 × start, e.g. −12.45 for start 9.
			Assert.Equal(-12 - 0.05f * start, asteroidSpeed, 3);
		}
	}
}
