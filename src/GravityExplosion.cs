/*
 * Applies a brief radial push or pull from an explosion trigger: for half a second after each
 * enable, colliders that enter get a force along the line to its centre. The player's force is
 * handed to PlayerController through its fields instead of being applied here.
 */
using UnityEngine;

public class GravityExplosion : MonoBehaviour
{
    private float deathTime;
    private PlayerController playerController;
    public TypeList.gravityTypes gravityType;

    void Start()
    {
        GameObject playerControllerObject = GameObject.FindWithTag("Player");

        if (playerControllerObject != null)
        {
            playerController = playerControllerObject.GetComponent<PlayerController>();
        }
        if (playerController == null)
        {
            Debug.Log ("Cannot find 'Player' script");
        }
    } 

    void OnEnable() 
    {
        //Time during which the explosion acts
        deathTime = Time.time + 0.5f;
    }

    //Explosion throw all objects around
    void OnTriggerEnter(Collider other)
    {
        if (Time.time < deathTime)
        {
            // Direction vector
            Vector3 direction = transform.position - other.transform.position;
            if (other.gameObject.tag == "Player")
            {
                playerController.underGravityExplosionForce = true;
                // direction / sqrMagnitude has length 1/distance. At distance 10, a mass-1 player
                // gets 4000 × 0.1 = 400, scaled and signed by the integer value of gravityType.
                playerController.gravityExplosionForce = (int)gravityType * (direction / direction.sqrMagnitude * (other.attachedRigidbody.mass * 4000.0f));
            }
            else
            {
                if (other.gameObject.tag == "Boundary" || other.gameObject.tag == "NoGravity")
                    return;
                float initGravForce = 30000.0f;
                if (other.attachedRigidbody)
                    other.attachedRigidbody.AddForce((int)gravityType * (direction / direction.sqrMagnitude * (other.attachedRigidbody.mass * initGravForce + 0.008f)));
            }
        }
    }
}
