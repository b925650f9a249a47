using UnityEngine;

[System.Serializable]
public class infinite_stars2 : MonoBehaviour {

	//Velocidade de Deslocamento
	public float Speed;

	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		//Estrela
		transform.Rotate(0.1f,0f,0f);

		// Past z = -71.16401, jump back to z = 170.9887, keeping x and y.
		if (transform.position.z < -71.16401f) {
			transform.position = new Vector3 (transform.position.x , transform.position.y, 170.9887f);
		}
	}
}
