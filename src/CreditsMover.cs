/*
 * Scrolls the object toward negative local z at one unit per second and runs the credits' fade
 * overlay. Awake picks a mode: if an object named MusicIntroPart2 exists, the overlay and texts
 * start as set and fade out after two seconds; otherwise the first AudioSource found is enabled
 * and they are cleared at once. A touch, or reaching local z 45, fades to black, silences the
 * music and loads level 0.
 */
using UnityEngine;

public class CreditsMover : MonoBehaviour {
	
	private bool screenTouched = false;
	
	public UnityEngine.UI.Image fadeOutImage;
	public UnityEngine.UI.Text touchMessage;
	public UnityEngine.UI.Text endText;
	public UnityEngine.UI.Text thanksText;
	private bool fromMainMenu = true;
	private float timeToFade = 2; //seconds
	private GameObject introMusicObject; //hold object which contains music
	
	void Awake () {//initial texts setup
		// Turns the delay into an absolute time, e.g. Awake at 10 s makes it 12 s.
		timeToFade += Time.time;
		fromMainMenu = true;
		introMusicObject = GameObject.Find ("MusicIntroPart2");
		if (introMusicObject == null) {
			introMusicObject = FindObjectOfType<AudioSource>().gameObject;
			introMusicObject.audio.enabled = true;
		}
		else
			fromMainMenu = false;
		if (fromMainMenu) {
			fadeOutImage.color = Color.clear;
			endText.color = Color.clear;
			thanksText.color = Color.clear;
		} 
		introMusicObject.audio.volume = SaveLoad.optionsConf.musicVolume;
	}
	
	void Update () {//smoothy moving starred sky
		transform.Translate (new Vector3(0,0,-1*Time.deltaTime),Space.Self);

		//fade in
		if (fadeOutImage.color != Color.clear && fromMainMenu == false && Time.time >= timeToFade && transform.localPosition.z < 45 && screenTouched == false) {
			fadeOutImage.color = Color.Lerp (fadeOutImage.color, Color.clear, Time.deltaTime * 1.0f);
			endText.color = Color.Lerp (endText.color, Color.clear, Time.deltaTime * 1.0f);
			thanksText.color = Color.Lerp (thanksText.color, Color.clear, Time.deltaTime * 1.0f);
			// Lerp only nears clear, so all three snap once the overlay alpha drops below 0.01.
			if (fadeOutImage.color.a < 0.01f)
				fadeOutImage.color = Color.clear;
			if (fadeOutImage.color.a < 0.01f)
				endText.color = Color.clear;
			if (fadeOutImage.color.a < 0.01f)
				thanksText.color = Color.clear;
		}
		//detecting screen touched
		else if ((fadeOutImage.color == Color.clear || fromMainMenu == true) && Input.touchCount > 0)
			screenTouched = true;
	
		if (screenTouched || transform.localPosition.z >= 45)
		{//fade to black and return to main menu
			fadeOutImage.enabled = true;
			touchMessage.enabled = false;
			introMusicObject.audio.volume = Mathf.Lerp(introMusicObject.audio.volume, 0.0f, Time.deltaTime * 1.7f);
			fadeOutImage.color = Color.Lerp(fadeOutImage.color, Color.black, Time.deltaTime * 1.7f);
			// Snapping to black lets the next check load the level in the same frame.
			if (fadeOutImage.color.a > 0.99f)
				fadeOutImage.color = Color.black;

			if(fadeOutImage.color.a > 0.99f) {
				introMusicObject.audio.volume = 0.0f;
				if(fromMainMenu == false) {
					Destroy(introMusicObject);
				}
				Application.LoadLevel (0);
			}
		}
	}

}
