using UnityEngine;

public class SpiralShotDestroyByContact : MonoBehaviour { //Script for all enemies can destroy

	public GameObject explosion;
	public GameObject playerExplosion;
	public int scoreValue;
	public int life; 

	InGameGUI inGameGUI;
	private bool addScore;

	/// <summary>
	/// inGameGUI stays null if no GameMechanics object or InGameGUI script is found. Later contacts
	/// use it without a null check.
	/// </summary>
	void Start()
	{
		GameObject gameMechanicsObject = GameObject.FindWithTag("GameMechanics");   //Find game mechanics by tag
		if(gameMechanicsObject != null) {
			inGameGUI = gameMechanicsObject.GetComponent<InGameGUI>();    //Get InGameGUI script
		}
		if(inGameGUI == null) {
			Debug.Log ("Cannot find 'InGameGUI' script");
		}
	}
	
	/// <summary>
	/// Checks run in a fixed order: ignored tags, then the player, then power-ups, then enemies and
	/// bullets. Each early return stops the later damage and score steps.
	/// </summary>
	void OnTriggerEnter(Collider other)    //When Spiral Missle Contacting with GameObject
	{
		// Reset on every contact so score from an earlier hit never carries over. It is set true
		// only in the enemy branch below.
		addScore = false;
		if (other.transform.tag == "Boundary" || other.transform.tag == "Shield")   //Do nothing if colliding boundary and shield
		{
			return;
		}
		if (other.transform.tag == "Player")    //Causes player to die if colliding with player
		{ 
			// An active shield takes this hit and is switched off, so the player survives.
			if(other.transform.FindChild("Shield").gameObject.activeSelf) {
				other.transform.FindChild("Shield").gameObject.SetActive(false);   //Deactive shield
				return;
			}
			else {
				GameObject objectToPool = ObjectPool.instance.GetObjectForType(playerExplosion, other.transform.position, Quaternion.identity, true);    //Get the Player Explosion from the pool
				objectToPool.SetActive(true);    //Activate Player explosion
				inGameGUI.GameOver();    //Calling gameover
				ObjectPool.instance.PoolObject(other.gameObject);    //Put the player in the pool
				return;
			}
		}
		// Power-ups only trigger the shot's explosion. They are not damaged, pooled or scored.
		if (other.transform.tag == "SpeedUp" || other.transform.tag == "FireRateUp" ||
		    other.transform.tag == "SpiralShotUp" || other.transform.tag == "ShieldUp" ||
		    other.transform.tag == "HomingMissileUp" || other.transform.tag == "Gold" ) //Only spiral shot explodes if contacting power ups
		{
			WeaponsController wc = gameObject.GetComponent<WeaponsController> ();
			//Get spiral shot's explosion from the object pool
			GameObject objectToPool = ObjectPool.instance.GetObjectForType(wc.shotExplosion, 
			                                                               other.ClosestPointOnBounds(other.transform.position), 
			                                                               Quaternion.identity, false);
			objectToPool.SetActive (true);    //Spiral shot's explosion active
			return;
		}
		if (other.tag != "Attack" && !inGameGUI.gameOver && other.tag != "NoGravity" && other.tag != "EnemyAttack")    //If contacting an enemy and the GUI is not displaying game over
		{
			WeaponsController wc = gameObject.GetComponent<WeaponsController> ();
			//Get spiral shot's explosion from the object pool
			GameObject objectToPool = ObjectPool.instance.GetObjectForType(wc.shotExplosion, 
			                                                               other.ClosestPointOnBounds(other.transform.position), 
			                                                               Quaternion.identity, false);
			objectToPool.SetActive (true);    //Activate spiral shot's explosion is active
			addScore = true;   //Add score becomes true
		}
		else   //If spiral shot gets contact with an attack bullet, a no-gravity object, or the game is over
		{
			// Enemy bullets are returned to the pool. NoGravity objects let the shot pass
			// untouched.
			if (other.tag == "EnemyAttack" || other.tag == "Attack")
			{
				WeaponsController wc = gameObject.GetComponent<WeaponsController> ();
				//Get spiral shot's explosion from the object pool
				GameObject objectToPool = ObjectPool.instance.GetObjectForType(wc.shotExplosion, 
				                                                               other.ClosestPointOnBounds(other.transform.position), 
				                                                               Quaternion.identity, false);
				objectToPool.SetActive (true);    //Activate spiral shot's explosion
				ObjectPool.instance.PoolObject(other.gameObject);    //Let enemy attack bullet goest back to the pool
				return;
			}
			else if(other.tag == "NoGravity") {
				return;   //Pass spiral shot
			}
		}

		// Reaching this point assumes the other object has a DestroyByContact component. Each
		// contact costs it one life.
		DestroyByContact dbc = other.transform.GetComponent<DestroyByContact>();
		if (dbc.life > 0) ////When it's not dead yet, decrease life of enemy
		{
			dbc.life -= 1;
		}
		// Kept separate from the decrement so an enemy already at zero also dies. Life 1 dies on
		// this hit; life 3 needs three hits.
		if (dbc.life <= 0) //When an enemy is dead
		{
			// During game over addScore stays false, so enemies can still die here but give no
			// score.
			if (addScore) //Spiral shot has contacted with enemy
			{
				inGameGUI.AddExpScore(dbc.scoreValue); //Call AddExpScore to add score and experience to player
			}

			//Get enemy's explosion from the object pool and assign to the obj variable
			GameObject objectToPool = ObjectPool.instance.GetObjectForType(dbc.explosion, 
			                                                               other.transform.position, 
			                                                               Quaternion.LookRotation(other.transform.rigidbody.velocity * -1), false);
			Transform obj = objectToPool.transform;

			// The explosion takes on the dying enemy's velocity and drifts with it, but only if
			// the explosion prefab has a rigidbody.
			if (obj.rigidbody != null)
			{
				obj.rigidbody.velocity = other.rigidbody.velocity;    //Make the rigidbody velocity of explosion as same as enemy's when it's dead
			}
			obj.gameObject.SetActive(true);   //Let the explosion display
			ObjectPool.instance.PoolObject(other.transform.gameObject);    //Let the enemy put back to the pool

			DestroyByContact.DropPowerUp (other.transform, inGameGUI);    //Call DestroyByContact's DropPowerUp and pass enemy position
		}
	}
}
