using UnityEngine;

[System.Serializable]
public class infinite_stars : MonoBehaviour {

	//Velocidade de Deslocamento
	public float Speed;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		//Estrela
		transform.position = new Vector3 (transform.position.x , transform.position.y-Speed/12 , transform.position.z -  Speed );

		// Once past z = -4, the star jumps back to its fixed start point, looping the scroll.
		if (transform.position.z < -4) {
			transform.position = new Vector3 (transform.position.x , 1.669092f , 8.819192f);
		}
	}
}
