using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Hit-point counter for hazards; life is restored on disable so a pooled object comes back at full
/// strength.
/// </summary>
public class DestroyByContact : MonoBehaviour
{
	public GameObject explosion;
	public int scoreValue;
	public int life;
	InGameGUI inGameGUI;
	bool addScore;
	int initialLife;
	/// <summary>
	/// Runs when the object is returned to the pool, so the next reuse starts with the life
	/// captured in Start.
	/// </summary>
	private void OnDisable () {	life = initialLife;}
	void Start ()
	{
		// Captured once, before any hit, so OnDisable can reset to the inspector value.
		initialLife = life;
		//===========================================================Inititalisation de la variable InGameGUI qui permet de gérer l'intégralité des 
		//====																																		 informations du GUI
		GameObject gameMechanicsObject = GameObject.FindWithTag ("GameMechanics");
		if(gameMechanicsObject != null){
			inGameGUI = gameMechanicsObject.GetComponent<InGameGUI> ();
		}
		if (inGameGUI == null) {
			Debug.Log ("Cannot find 'InGameGUI' script");
		}
	}

	void OnCollisionEnter(Collision other)												// Méthode appelée lorsqu'il y a un contact physique
	{
			// Reset on every contact so score is only awarded when this hit came from a player
			// shot.
			addScore = false;
			// Contacts with boundaries and pickups never cost life, and a deflecting meteor
			// ignores everything except homing missiles and the player.
			if (other.transform.tag == "Boundary" ||														// si le l'objet rentre en contact avec un boundar
			    (gameObject.tag == "DeflectiveMeteor"
					&& other.gameObject.name != "HomingMissile" && other.gameObject.tag != "Player")||			// || si l'objet est un astéroide et rentre en conflit avec un bonus
			    other.transform.tag == "SpeedUp" ||																	// ou avec un bonus
			    other.transform.tag == "FireRateUp" ||
			    other.transform.tag == "SpiralShotUp" ||
			    other.transform.tag == "ShieldUp" ||
			    other.transform.tag == "HomingMissileUp" || 
				other.transform.tag == "Gold") {
					if(gameObject.tag == "DeflectiveMeteor" && other.gameObject.tag == "Attack" ||							// =================== si le projectile du joueur rentre en contact avec réflector
					   gameObject.tag == "DeflectiveMeteor" && other.gameObject.tag == "EnemyAttack" ) {		// ou le joueur énnemi rentre en contqct avec réflector
						// Sends the projectile back along the contact normal at a fixed speed of
						// 80, whatever its incoming speed.
						other.rigidbody.velocity = other.contacts[0].normal * -80f;												// alors augmentation de la vélocité du projectile (deviation)
					}
					return;
			}

			if (other.transform.tag == "Player" && other.transform.FindChild ("Shield").gameObject.activeSelf) {// si projectil/obj est en conflit avec le joueur et que le joueur est protégé
			 other.transform.FindChild ("Shield").gameObject.SetActive (false);
			 // A shielded player absorbs the hit: the shield is used up and this object is
			 // destroyed outright.
			 life = 0; }
			if (other.transform.tag == "Attack" && inGameGUI.gameOver == false)									// si le projectile du joueur touche l'objet et que le jeu n'est pas terminé
			{
				addScore = true;
			}
			
			// Guard keeps life from going negative, so the equality test below fires exactly once
			// per depletion.
			if (life > 0) 																							// si life pas null 
			{
				life -= 1 ;																							// on decrement la life
			}
			if (life == 0)
			{
				
				if (addScore == true) {																	// on check si on doit ajouter le score ou pas et on l'ajoute
				inGameGUI.AddExpScore (scoreValue);													// ajout du score au gui
				}
				Quaternion spawnRotation = Quaternion.identity;											// rotation = neutre
				if (rigidbody.velocity != Vector3.zero) {
					// The explosion faces opposite to travel; LookRotation needs a non-zero
					// vector, hence the check.
					spawnRotation = Quaternion.LookRotation (rigidbody.velocity * -1f);									// si l'objet est en déplacement on donne la rotation en fonction de la vitesse de déplacement
				}

				Transform particle = ObjectPool.instance.GetObjectForType (explosion, transform.position, spawnRotation, false).transform;		// giving at the pool the type of explosion wanted an returning a explosion
				if (particle.rigidbody != null) {
					particle.rigidbody.velocity = rigidbody.velocity;
				}
				// Fetched inactive so velocity is set before the effect starts.
				particle.gameObject.SetActive (true);
				ObjectPool.instance.PoolObject (gameObject);
				// Runs after pooling, so it reads the position and velocity this object had when
				// it was destroyed.
				DropPowerUp (transform, inGameGUI);
			}
	}

	/// <summary>
	/// One roll out of 100: each power-up band is 0.3 wide (0.3%), spiral needs wave 10, homing
	/// wave 20, and gold covers 68.5 to 98.5 (30%).
	/// </summary>
	public static void DropPowerUp(Transform destroyed, InGameGUI gameGUI){

		float x = UnityEngine.Random.Range (0f, 100f);												// random number for the drop percentage
		Quaternion spawnRotation = Quaternion.identity;
		if (destroyed.rigidbody.velocity != Vector3.zero) {
			spawnRotation = Quaternion.LookRotation (destroyed.rigidbody.velocity);			// if destroyed obj's moving then taking same direction for spawning object
		}

		// The bands do not overlap, so at most one item drops per roll.
		if (gameGUI.waveNumber >= 1 && (x > 99.1f && x <= 99.4f)) {									// speedUp power up 

			ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/PowerUpSpeed") as GameObject, 
			                                      destroyed.position, spawnRotation, false).SetActive(true); 

		} else if (gameGUI.waveNumber >= 1 && ( x > 99.4f && x <= 99.7f)) {							// fireRateUp power up

			ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/PowerUpFireRate") as GameObject, 
			                                      destroyed.position, spawnRotation, false).SetActive(true); 

		} else if (gameGUI.waveNumber >= 1 && ( x > 99.7f && x <= 100f)) {							// Shield power up

			ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/PowerUpShield") as GameObject, 
			                                      destroyed.position, spawnRotation, false).SetActive(true); 

		} else if (gameGUI.waveNumber >= 10 && ( x > 98.8f && x <= 99.1f)) {						// Spiral power up

			ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/SpiralShotPickUp") as GameObject, 
			                                      destroyed.position, spawnRotation, false).SetActive(true); 

		} else if (gameGUI.waveNumber >= 20 && ( x > 98.5f && x <= 98.8f)) {						// Homing power up

			ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/HomingMissileUp") as GameObject, 
			                                      destroyed.position, spawnRotation, false).SetActive(true); 

		} else if (gameGUI.waveNumber >= 1 && ( x > 68.5f && x <= 98.5f)) {							// gold random drop 

			if (InGameGUI.gameMode >= 0) {
				ObjectPool.instance.GetObjectForType (Resources.Load ("Prefabs/Gold") as GameObject, 
				                                      destroyed.position, spawnRotation, false).SetActive (true);
			}
		}
	}
}
