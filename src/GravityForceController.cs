/*
 * Every physics step, pulls or pushes rigidbodies within range with a force of mass times a
 * constant over distance, signed by gravityType. Each rigidbody is handled once per step even if
 * it has several colliders. The player's force is stored on PlayerController rather than applied.
 */
using UnityEngine;
using System.Collections.Generic;

public class GravityForceController : MonoBehaviour
{

    /// <summary>
    /// Static, so a single radius is shared by every instance.
    /// </summary>
    public static float range = 50.0f;
    public TypeList.gravityTypes gravityType;
    private PlayerController playerController;
    // Use this for initialization
    void Start ()
    {
        GameObject playerControllerObj = GameObject.FindWithTag("Player");

        if (playerControllerObj != null)
        {
            playerController = playerControllerObj.GetComponent<PlayerController>();
        }
        if (playerController == null)
        {
            Debug.Log ("Cannot find 'Player' script");
        }
    }

    //Gravity field between the atractor and the aproxmating objects
    void FixedUpdate()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, range);
        List<Rigidbody> bodies = new List<Rigidbody>();    

        foreach (Collider col in colliders)  
        {
            Rigidbody objBody = col.attachedRigidbody;
            // Skips colliders without a rigidbody, this object's own body, and bodies already
            // handled in this step.
            if (objBody != null && objBody != rigidbody && !bodies.Contains(objBody))
            {
                float initGravForce;
                if (objBody.gameObject.tag == "Player")
                {
                    initGravForce = 500;
                    bodies.Add(objBody);
                    //Direction vector
                    Vector3 direction = transform.position - col.transform.position;
                    playerController.gravityForce = (int)gravityType * (direction / direction.sqrMagnitude * (objBody.mass * initGravForce + 0.001f));
                    playerController.underGravityForce = true;
                }
                else
                {
                    initGravForce = 100;
                    bodies.Add(objBody);
                    //Direction vector
                    Vector3 direction = transform.position - col.transform.position;
                    // For a mass-2 body 10 units away, the force is (2 × 100 + 0.001) / 10 ≈ 20.
                    objBody.AddForce((int)gravityType * (direction / direction.sqrMagnitude * (objBody.mass * initGravForce + 0.001f))); //The bigger the mass, the bigger the gravity
                }
            }
        }
    }
}
