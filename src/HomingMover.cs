/*
 * Drives a homing missile. On enable it plays a launch sound through GameMechanics' AudioSource,
 * attaches a pooled trail and starts a one-second delay. During the delay, FixedUpdate only pushes
 * the missile sideways. After that, every step it picks the nearest eligible collider around the
 * player, applies torque toward it and thrusts forward. OnDisable restores initialSpeed and zeroes
 * both velocities, so a re-enabled missile starts at rest.
 */
using UnityEngine;

public class HomingMover : MonoBehaviour
{
    public float speedForce;
    public float force = 0.1f;
    public float initialSpeed;
    public GameObject trailPrefab;
    private Collider[] targets;  
    private float minordistance;
    private Transform target;
    private Transform player;
    private Vector3 targetDelta;
    private Vector3 cross;
    private float timeUntilMove;
    /// <summary>
    /// Multiplies the 30-unit sideways push during the delay; its sign picks the side along
    /// transform.right.
    /// </summary>
    public float alternate;
    private GameMechanics gameMechanics;

    void Awake()
    {
        GameObject gameMechanicsObject = GameObject.FindWithTag("GameMechanics");
        if (gameMechanicsObject != null)
        {
            gameMechanics = gameMechanicsObject.GetComponent<GameMechanics>();
        }
        if (gameMechanics == null)
        {
            Debug.Log ("Cannot find 'GameMechanics' script");
        }
        // The player is looked up once, so Awake expects a PlayerController in the scene.
        player = FindObjectOfType<PlayerController>().transform;
    }

    void OnEnable()
    {
        SoundEffect soundEffect = GetComponent<SoundEffect>();
        gameMechanics.audio.PlayOneShot(soundEffect.soundEffect,
                                                SaveLoad.optionsConf.effectsVolume);

        Vector3 emissionOffset = transform.position;
        // The trail starts 0.3 units back along world z and is parented so it follows the missile.
        emissionOffset.z -= 0.3f;
        GameObject trail = 
            ObjectPool.instance.GetObjectForType(trailPrefab, emissionOffset, Quaternion.identity, false);
        trail.transform.parent = transform;
        trail.particleSystem.enableEmission = true;
        trail.SetActive(true);                                         //Resume Trail of rocket
        //Time until homing activate
        timeUntilMove = 1 + Time.time;
    }

    void OnDisable()
    {
        speedForce = initialSpeed;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

	//Homing the closets object around the missile.
	void FixedUpdate ()
    {
        //High infinity number
        minordistance = Mathf.Infinity;
        //Homing switch off
        target = null;

        if (player != null)
        {
            //Before activation the missile moves left or right to let the bullet fly a bit more
            if (Time.time < timeUntilMove)
            {
                rigidbody.AddForce(transform.right * 30.0f * alternate);
                return;
            }	
            else
            {
                // The missile's own sound starts once homing begins and restarts if it has
                // stopped.
                if(!audio.isPlaying)
                    audio.Play();

                // Targets are searched within 80 units of the player, and nearest is measured from
                // the player, not from the missile.
                targets = Physics.OverlapSphere(player.position, 80.0f);

                foreach (Collider col in targets)
                {
                    //Skip this objects
                    if (col.tag != "Boundary" && col.tag != "Attack" && col.tag != "Player" && col.tag != "FireRateUp" && col.tag != "ShieldUp"
                            && col.tag != "SpeedUp" && col.tag != "SpiralShotUp" && col.tag != "Shield" && col.tag != "HomingMissileUp" && col.tag != "Gold"
                            && col.tag != "EnemyAttack" && col.tag != "NoGravity")
                    {
                        if (player != null)
                        {
                            //Check the closets object
                            targetDelta = player.position - col.transform.position;
                            // Sign is 1 for non-negative values, and neither side is negative, so
                            // this is a plain distance comparison. The strict > keeps the first of
                            // equally near candidates.
                            if (minordistance * Mathf.Sign(minordistance) > targetDelta.magnitude * Mathf.Sign(targetDelta.magnitude))
                            {
                                minordistance = targetDelta.magnitude;
                                target = col.transform;
                            }
                        }
                    }
                }
            }
        }

        if (target != null)
        {
            //Homing the closest object
            targetDelta = target.position - transform.position;
            float angle = Vector3.Angle(transform.forward, targetDelta);
            cross = Vector3.Cross(transform.forward, targetDelta);
            // With a unit forward, the cross product's length is |delta|·sin(angle), which is then
            // multiplied by the angle in degrees and by force. A target 90° off at distance 10
            // with force 0.1 gets 10 × 90 × 0.1 = 90. A target exactly behind gives a zero cross
            // product and no torque.
            rigidbody.AddTorque(cross * angle * force);
            rigidbody.AddForce(transform.forward * speedForce);
        }
        else
        {
            rigidbody.AddForce(transform.forward * speedForce);
        }
	}
}
