using UnityEngine;

public class rockn_roll : MonoBehaviour {
	public float velx ;
	public float vely ;
	public float velz ;
	public Color gui_color;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rates are degrees per second on each axis. Scaling by deltaTime keeps the spin
		// independent of frame rate.
		transform.Rotate(velx * Time.deltaTime, vely * Time.deltaTime,velz* Time.deltaTime);
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 200, 200), "Health:");
		
		GUI.Label(new Rect(10, 25, 200, 200), "Score:");
	}
}
