using UnityEngine;

/// <summary>
/// The player's ship. It fires its current shot from the pool on its own at its fire rate until
/// StopFire, moves sideways with a touch's drag unless blocked, takes the pick-ups, and dies when
/// a hazard or an enemy shot reaches it with the shield off.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float speed;												//Sideways move per pixel dragged, times deltaTime
	public float speedStep;											//Speed added by each SpeedUp level
	public float fireRate = 1;										//Scales the current shot's own delay (WeaponsController.fireRate)
	public float fireRateStep;										//Taken off the scale by each FireRateUp level
	public float minFireRate;										//The smallest scale
	public float boundaryLeftOffset, boundaryRightOffset;			//As EnemyController keeps enemies in the play area
	public GameObject[] shots;										//0 simple, 1 spiral, 2 homing
	public Transform shotSpawn;
	public GameObject playerExplosion;
	public bool isPlayerBloqued;
	public Vector3 gravityForce;									//Planets' pull, stored by GravityForceController
	public bool underGravityForce;
	public Vector3 gravityExplosionForce;							//Mines' push, stored by GravityExplosion
	public bool underGravityExplosionForce;

	private int shotType;
	private bool firing = true;
	private float nextFire;
	private bool shielded;
	private Transform boundary;
	private Transform shield;
	private InGameGUI inGameGUI;

	void Awake()
	{
		boundary = (Resources.Load("Prefabs/Boundary") as GameObject).transform;
		shield = transform.FindChild("Shield");
	}

	void Start()
	{
		GameObject gameMechanicsObject = GameObject.FindWithTag("GameMechanics");
		if (gameMechanicsObject != null)
			inGameGUI = gameMechanicsObject.GetComponent<InGameGUI>();
		if (inGameGUI == null)
			Debug.Log("Cannot find 'InGameGUI' script");
		nextFire = Time.time + FireDelay();
	}

	float FireDelay()
	{
		return shots[shotType].GetComponent<WeaponsController>().fireRate * fireRate;
	}

	public void StopFire()
	{
		firing = false;
	}

	public void ChangeShotType(int type)
	{
		shotType = type;
	}

	public void SpeedUp(int levels)
	{
		speed += levels * speedStep;
	}

	public void FireRateUp(int levels)
	{
		fireRate = Mathf.Max(minFireRate, fireRate - levels * fireRateStep);
	}

	public void ShieldUp(int levels)
	{
		if (levels > 0)
			shield.gameObject.SetActive(true);
	}

	void Update()
	{
		if (!isPlayerBloqued)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Moved)
					rigidbody.position += new Vector3(touch.deltaPosition.x * speed * Time.deltaTime, 0, 0);
			}
		}

		if (firing && Time.time >= nextFire)
		{
			nextFire = Time.time + FireDelay();
			ObjectPool.instance.GetObjectForType(shots[shotType], shotSpawn.position, shotSpawn.rotation, false).SetActive(true);
		}
	}

	void FixedUpdate()
	{
		// Read before the physics step, so a hazard that switches the shield off in the same step
		// still finds the ship shielded here.
		shielded = shield.gameObject.activeSelf;
		if (underGravityForce)
		{
			rigidbody.AddForce(gravityForce);
			gravityForce = Vector3.zero;
			underGravityForce = false;
		}
		if (underGravityExplosionForce)
		{
			rigidbody.AddForce(gravityExplosionForce);
			gravityExplosionForce = Vector3.zero;
			underGravityExplosionForce = false;
		}
		// Pushes move it sideways only; held for the boss, it does not move at all.
		rigidbody.velocity = isPlayerBloqued ? Vector3.zero : new Vector3(rigidbody.velocity.x, 0, 0);
		rigidbody.position = new Vector3(
			Mathf.Clamp(rigidbody.position.x,
			            (boundary.localScale.x / -2) + boundaryLeftOffset,
			            (boundary.localScale.x / 2) + boundaryRightOffset), 0.0f, rigidbody.position.z);
	}

	void OnCollisionEnter(Collision other)
	{
		Touched(other.collider);
	}

	void OnTriggerEnter(Collider other)
	{
		Touched(other);
	}

	void Touched(Collider other)
	{
		switch (other.tag)
		{
		case "SpeedUp": SpeedUp(1); break;
		case "FireRateUp": FireRateUp(1); break;
		case "ShieldUp": ShieldUp(1); break;
		case "SpiralShotUp": ChangeShotType(1); break;
		case "HomingMissileUp": ChangeShotType(2); break;
		case "Gold": inGameGUI.AddGold(); break;
		case "EnemyAttack": Hit(true); break;
		default:
			if (other.GetComponent<DestroyByContact>() != null)
				Hit(false);
			return;
		}
		ObjectPool.instance.PoolObject(other.gameObject);
	}

	/// <summary>
	/// A shield takes the hit: an enemy shot spends it here, a hazard leaves it to DestroyByContact.
	/// Without one the ship explodes and the game ends, as SpiralShotDestroyByContact does.
	/// </summary>
	void Hit(bool spendShield)
	{
		if (shielded)
		{
			if (spendShield)
			{
				shielded = false;
				shield.gameObject.SetActive(false);
			}
			return;
		}
		ObjectPool.instance.GetObjectForType(playerExplosion, transform.position, Quaternion.identity, true).SetActive(true);
		inGameGUI.GameOver();
		ObjectPool.instance.PoolObject(gameObject);
	}
}
