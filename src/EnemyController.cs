using System;
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
    public float boundaryLeftOffset, boundaryRightOffset;			//Adjust difference apex between boundary and ship
    private Transform boundary;
    public float tilt;
    public float dodge;												//Speed of maneuver
    public float smoothing;											//Speed correction depending of smoothing
    public Vector2 startWait;										//Delay until initial maneuver
    public Vector2 maneuverTime;									//How long does the maneuver
    public Vector2 maneuverWait;									//Maneuver recovery timer
    private float targetManeuver;
    private float newManeuver;
    public GameObject shot;											//Enemy bullet
    public Transform shotSpawn;										//Where are spawn the bullet
    public float fireRate;											//Delay between enemy shoot
    public float delay;												//Initial delay to fire bullets

    // Use this for initialization
    void OnEnable()
    {
        // The clamp width comes from the Boundary prefab asset's scale, not from the pooled
        // instance.
        boundary = (Resources.Load("Prefabs/Boundary") as GameObject).transform;
        // Fire is invoked by name, so renaming it silently stops firing. OnDisable cancels it and
        // the coroutine stops with the object, so a reused ship starts both again here.
        InvokeRepeating("Fire", delay, fireRate);
        StartCoroutine(Evade());
    }
    void OnDisable()
    {
        CancelInvoke();
    }
    IEnumerator Evade()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(startWait.x, startWait.y));
        while (true)
        {
            // Always dodges toward the centre: the sign is opposite to x, and Mathf.Sign(0) is 1,
            // so a ship at x 0 goes left.
            targetManeuver = UnityEngine.Random.Range(1, dodge) * -Mathf.Sign(rigidbody.position.x);
            yield return new WaitForSeconds(UnityEngine.Random.Range(maneuverTime.x, maneuverTime.y));
            targetManeuver = 0;
            yield return new WaitForSeconds(UnityEngine.Random.Range(maneuverWait.x, maneuverWait.y));
        }
    }

    /// <summary>
    /// Shots are spawned only while the muzzle is at z -24 or more and x within -40..40.
    /// </summary>
    void Fire()
    {
        //Check to prevent bullets spawning out of the game area
        if (shotSpawn.position.z >= -24 
        && shotSpawn.position.x >= -40 
        && shotSpawn.position.x <= 40)
            ObjectPool.instance.GetObjectForType(shot, shotSpawn.position, shotSpawn.rotation, false).SetActive(true);
    }
    void FixedUpdate()
    {
        // The ship speeds up toward the target at |target|/2 per second, e.g. 3 per second for a
        // target of 6, and eases back to zero at the smoothing rate.
        if (targetManeuver != 0)
            newManeuver = Mathf.MoveTowards(newManeuver, targetManeuver, 
                                            (Time.deltaTime * Mathf.Abs(targetManeuver)/2)); //Applied acceleration if targetManeuver is diferent than 0
        else if (targetManeuver == 0 && newManeuver != 0)
            newManeuver = Mathf.MoveTowards(newManeuver, targetManeuver, (Time.deltaTime * smoothing));  // Positive and negative smoothing
        // At rest the x velocity is left to physics, so outside pushes still move the ship.
        if(targetManeuver == 0 && newManeuver == 0)
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0.0f, rigidbody.velocity.z);
        else
            rigidbody.velocity = new Vector3(newManeuver, 0.0f, rigidbody.velocity.z);

        //Lock position
        rigidbody.position = new Vector3(
                                        Mathf.Clamp(
                                            (rigidbody.position.x), 
                                            ((boundary.localScale.x / -2) + boundaryLeftOffset), 
                                            ((boundary.localScale.x / 2)  + boundaryRightOffset)), 0.0f, rigidbody.position.z);

        //New ship angle
        rigidbody.rotation = Quaternion.Euler(0, 0.0f, Mathf.Clamp(newManeuver * -tilt, -60f, 60f));

    }
}
