/*
 * Returns its GameObject to ObjectPool once lifeTime seconds have passed since it was last
 * enabled.
 */
using UnityEngine;

public class DeadTime : MonoBehaviour {
	public float lifeTime;
	private float deadTime;
	
	void OnEnable() {
		deadTime = Time.time + lifeTime;
	}
	
	void Update ()
	{
		if (Time.time >= deadTime)
		{
			ObjectPool.instance.PoolObject(this.gameObject);
			if(this.name == "HomingMissileTrail")
				this.enabled = false;
		}
	}
}
