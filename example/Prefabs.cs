// The prefabs that Resources.Load names and the play level's inspector values point at. Each is
// built inactive and registered under "Prefabs/" and its name; the scripts compare some names.
using UnityEngine;

public static class Prefabs
{
	/// <summary>GameMechanics.hazard, in its order: 0 asteroid, 1 mine, 2 enemy ship, 3 deflective
	/// meteor, 4 big asteroid, 5 heavy enemy ship, 6 the boss, 7 and 8 the planets.</summary>
	public static readonly string[] Hazards = { "Asteroid", "Mine", "EnemyShip", "DeflectiveMeteor", "BigAsteroid", "HeavyEnemyShip", "Golem", "PlanetRed", "PlanetBlue" };

	public static void Register()
	{
		GameObject boundary = Prefab("Boundary", "Boundary", typeof(BoxCollider), typeof(DestroyLimits));
		boundary.GetComponent<BoxCollider>().isTrigger = true;
		boundary.transform.localScale = new Vector3(30, 1, 100);
		Save(boundary);

		GameObject shotExplosion = Explosion("ShotExplosion", 0.5f);
		GameObject playerExplosion = Explosion("PlayerExplosion", 2);

		GameObject bolt = Body("Bolt", "Attack", 0.5f, 25, typeof(WeaponsController));
		bolt.GetComponent<WeaponsController>().fireRate = 0.25f;
		bolt.GetComponent<WeaponsController>().shotExplosion = shotExplosion;

		GameObject spiral = Body("SpiralShot", "Attack", 0.6f, 20, typeof(SpiralShotDestroyByContact), typeof(WeaponsController));
		spiral.GetComponent<SphereCollider>().isTrigger = true;
		spiral.GetComponent<SpiralShotDestroyByContact>().playerExplosion = playerExplosion;
		spiral.GetComponent<WeaponsController>().fireRate = 0.4f;
		spiral.GetComponent<WeaponsController>().shotExplosion = shotExplosion;

		GameObject trail = Prefab("HomingMissileTrail", "Untagged", typeof(ParticleSystem), typeof(DeadTime));
		trail.GetComponent<DeadTime>().lifeTime = 1;
		trail.GetComponent<DeadTime>().enabled = false;
		Save(trail);
		// No Mover: HomingMover pushes it aside for a second, then thrusts and turns.
		GameObject missile = Prefab("HomingMissile", "Attack", typeof(Rigidbody), typeof(SphereCollider), typeof(HomingMover), typeof(SoundEffect), typeof(WeaponsController));
		missile.GetComponent<Rigidbody>().mass = 10;
		missile.GetComponent<Rigidbody>().drag = 2;
		missile.GetComponent<Rigidbody>().angularDrag = 5;
		missile.GetComponent<SphereCollider>().radius = 0.5f;
		HomingMover homing = missile.GetComponent<HomingMover>();
		homing.speedForce = homing.initialSpeed = 500;
		homing.alternate = 1;
		homing.trailPrefab = trail;
		missile.GetComponent<SoundEffect>().soundEffect = Make.Clip("Missile");
		Make.Audio(missile, "MissileEngine", false);
		missile.GetComponent<WeaponsController>().fireRate = 1;
		missile.GetComponent<WeaponsController>().shotExplosion = shotExplosion;
		Save(missile);

		Ship("Exorion895_Low", 2, new[] { bolt, spiral, missile }, playerExplosion);
		Ship("Porticus_Low", 2.5f, new[] { bolt, spiral, missile }, playerExplosion);

		Hazard("Asteroid", "Untagged", 1, -12, 1, 10, Explosion("AsteroidExplosion", 1));
		GameObject blast = Explosion("MineExplosion", 1, typeof(SphereCollider), typeof(GravityExplosion));
		blast.GetComponent<SphereCollider>().isTrigger = true;
		blast.GetComponent<SphereCollider>().radius = 6;
		blast.GetComponent<GravityExplosion>().gravityType = TypeList.gravityTypes.gravityOut;
		Hazard("Mine", "Untagged", 1, -10, 1, 20, blast);
		GameObject shipExplosion = Explosion("EnemyExplosion", 1);
		GameObject enemyShot = Body("EnemyShot", "EnemyAttack", 0.3f, -20);
		Hazard("EnemyShip", "Untagged", 1, -8, 3, 50, shipExplosion, enemyShot);
		Hazard("DeflectiveMeteor", "DeflectiveMeteor", 1.5f, -10, 2, 40, Explosion("MeteorExplosion", 1));
		Hazard("BigAsteroid", "Untagged", 2, -8, 4, 40, Explosion("BigAsteroidExplosion", 1));
		Hazard("HeavyEnemyShip", "Untagged", 1.5f, -6, 6, 80, shipExplosion, enemyShot);
		// The boss has no Mover: it stays where GameMechanics puts it, 30 short of the spawn line.
		Hazard("Golem", "Untagged", 4, 0, 100, 1000, Explosion("GolemExplosion", 2));

		Planet("PlanetRed");
		Planet("PlanetBlue");

		PickUp("PowerUpSpeed", "SpeedUp");
		PickUp("PowerUpFireRate", "FireRateUp");
		PickUp("PowerUpShield", "ShieldUp");
		PickUp("SpiralShotPickUp", "SpiralShotUp");
		PickUp("HomingMissileUp", "HomingMissileUp");
		PickUp("Gold", "Gold");
	}

	/// <summary>An inactive object with these components, to be saved as a prefab.</summary>
	static GameObject Prefab(string name, string tag, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Save(GameObject prefab)
	{
		Resources.Register("Prefabs/" + prefab.name, prefab);
		return prefab;
	}

	/// <summary>A shot: rigidbody, sphere collider and Mover, with more components; saved.</summary>
	static GameObject Body(string name, string tag, float radius, float speed, params System.Type[] more)
	{
		GameObject go = Prefab(name, tag, typeof(Rigidbody), typeof(SphereCollider), typeof(Mover));
		go.GetComponent<SphereCollider>().radius = radius;
		go.GetComponent<Mover>().speed = speed;
		foreach (System.Type t in more) go.AddComponent(t);
		return Save(go);
	}

	static GameObject Explosion(string name, float lifeTime, params System.Type[] more)
	{
		GameObject go = Prefab(name, "Untagged", typeof(ParticleSystem), typeof(DeadTime));
		go.GetComponent<DeadTime>().lifeTime = lifeTime;
		foreach (System.Type t in more) go.AddComponent(t);
		return Save(go);
	}

	/// <summary>
	/// A hazard: capsule collider (GameMechanics reads its radius), rigidbody, a Mover unless its
	/// speed is 0, life and score; with a shot, an enemy ship that dodges toward the middle and
	/// fires it ahead (toward -z) from 2.5 in front.
	/// </summary>
	static void Hazard(string name, string tag, float radius, float speed, int life, int score, GameObject explosion, GameObject shot = null)
	{
		GameObject go = Prefab(name, tag, typeof(Renderer), typeof(Rigidbody), typeof(CapsuleCollider));
		go.GetComponent<CapsuleCollider>().radius = radius;
		if (speed != 0) go.AddComponent<Mover>().speed = speed;
		DestroyByContact contact = go.AddComponent<DestroyByContact>();
		contact.life = life;
		contact.scoreValue = score;
		contact.explosion = explosion;
		if (shot != null)
		{
			EnemyController enemy = go.AddComponent<EnemyController>();
			enemy.boundaryLeftOffset = 2;
			enemy.boundaryRightOffset = -2;
			enemy.tilt = 4;
			enemy.dodge = 5;
			enemy.smoothing = 7.5f;
			enemy.startWait = new Vector2(0.5f, 1);
			enemy.maneuverTime = new Vector2(1, 2);
			enemy.maneuverWait = new Vector2(1, 2);
			enemy.shot = shot;
			enemy.shotSpawn = Make.Obj("ShotSpawn", go.transform, new Vector3(0, 0, -2.5f)).transform;
			enemy.fireRate = 1.5f;
			enemy.delay = 1;
		}
		Save(go);
	}

	/// <summary>
	/// The ship at z 3: drag moves it speed * pixels * deltaTime sideways; its shots come from 2
	/// ahead; "Shield" starts off.
	/// </summary>
	static void Ship(string name, float speed, GameObject[] shots, GameObject explosion)
	{
		GameObject ship = Prefab(name, "Player", typeof(Renderer), typeof(Rigidbody), typeof(SphereCollider), typeof(PlayerController));
		ship.GetComponent<Rigidbody>().drag = 8;
		ship.GetComponent<SphereCollider>().radius = 0.5f;
		GameObject shield = Make.Obj("Shield", ship.transform, Vector3.zero);
		shield.tag = "Shield";
		shield.SetActive(false);
		PlayerController player = ship.GetComponent<PlayerController>();
		player.speed = speed;
		player.speedStep = 0.5f;
		player.fireRate = 1;
		player.fireRateStep = 0.1f;
		player.minFireRate = 0.5f;
		player.boundaryLeftOffset = 1.5f;
		player.boundaryRightOffset = -1.5f;
		player.shots = shots;
		player.shotSpawn = Make.Obj("ShotSpawn", ship.transform, new Vector3(0, 0, 2)).transform;
		player.playerExplosion = explosion;
		Save(ship);
	}

	/// <summary>
	/// A planet drifts by 74 below the play plane (where GameMechanics puts it); its pull acts
	/// from the point above it in the plane. No collider: nothing hits it, and its own field
	/// does not pull it. DeadTime takes it back once it is far behind.
	/// </summary>
	static void Planet(string name)
	{
		GameObject planet = Prefab(name, "NoGravity", typeof(Renderer), typeof(Rigidbody), typeof(Mover), typeof(DeadTime));
		planet.GetComponent<Mover>().speed = -3;
		planet.GetComponent<DeadTime>().lifeTime = 80;
		planet.AddComponent<rockn_roll>().vely = 10;
		GameObject field = Make.Obj("Gravity", planet.transform, new Vector3(0, 74.264f, 0));
		field.tag = "NoGravity";
		field.AddComponent<GravityForceController>().gravityType = TypeList.gravityTypes.gravityIn;
		Save(planet);
	}

	/// <summary>Drifts along the rotation DropPowerUp gives it (the destroyed hazard's course).</summary>
	static void PickUp(string name, string tag)
	{
		GameObject go = Prefab(name, tag, typeof(Renderer), typeof(Rigidbody), typeof(SphereCollider), typeof(Mover));
		go.GetComponent<SphereCollider>().radius = 0.8f;
		go.GetComponent<Mover>().speed = 6;
		Save(go);
	}
}
