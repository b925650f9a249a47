using UnityEngine;

public class DestroyLimits : MonoBehaviour
{
	/// <summary>
	/// Anything leaving the play area is returned to the pool.
	/// </summary>
	void OnTriggerExit(Collider other)				// retours objectPool au niveau des boundaries si trigger exit pour chaque objets
	{
		if (other.name == "HomingMissile") {
			Transform[] trails = other.transform.GetComponentsInChildren<Transform> (false);
			foreach (Transform trail in trails) {
				// The trail is detached and left to fade on its own, so it is not pooled with the
				// missile.
				if (trail.name == "HomingMissileTrail") {
					trail.particleSystem.enableEmission = false;
					trail.GetComponent<DeadTime> ().enabled = true;
					trail.parent = null;
				}
			}
		}
		ObjectPool.instance.PoolObject (other.gameObject);
	}
}
