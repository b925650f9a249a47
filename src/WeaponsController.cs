using UnityEngine;

public class WeaponsController : MonoBehaviour {  //Scripts for player's standard and special shots

	public float fireRate;    //Fire rate of each shot
	private GameMechanics gameMechanics;
	public GameObject shotExplosion;  //Explosion prefab when shots are hitting

	void FixedUpdate()
	{
		// A zero velocity has no direction for LookRotation, so the rotation is left unchanged.
		// Homing missiles are excluded.
		if (rigidbody.velocity != Vector3.zero && transform.name != "HomingMissile") //Let shot facing at where they moving
		{
			transform.rotation = Quaternion.LookRotation(rigidbody.velocity);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		// && binds tighter than ||. Boundary contacts are always skipped, and DeflectiveMeteor
		// contacts only for non-homing shots, which show an explosion but stay active.
		if (other.transform.tag == "Boundary" || other.gameObject.tag == "DeflectiveMeteor" && name != "HomingMissile")   //Skip boundary collider and collider to DeflectiveMeteor unless shot is homing missile
		{
			if(other.gameObject.tag == "DeflectiveMeteor") {
				//Show explosion game object
				GameObject objectToPool = ObjectPool.instance.GetObjectForType(shotExplosion, other.contacts[0].point, Quaternion.identity, false);
				objectToPool.SetActive(true);
			}
			return;
		}
		else if (name == "HomingMissile") 
		{
			Transform[] allChildren = gameObject.GetComponentsInChildren<Transform> (false);  //Locate homing missile

			// The trail is unparented with emission stopped, and DeadTime is enabled on it, before
			// the missile itself is pooled.
			foreach (Transform child in allChildren)  //Get homing missile trail tag and won't present after homing missle has destoried
			{
				if (child.name == "HomingMissileTrail") 
				{
					child.particleSystem.enableEmission = false;
					child.GetComponent<DeadTime>().enabled = true;
					child.parent = null;
				}
			}
		}
		GameObject objectToPool2 = ObjectPool.instance.GetObjectForType(shotExplosion, other.contacts[0].point, Quaternion.identity, false);
		objectToPool2.SetActive(true);
		ObjectPool.instance.PoolObject(gameObject);
	}
}
