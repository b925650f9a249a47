/*
 * Plays an intro story as a touch-driven slideshow. After a 3-second fade-in, each block of
 * Portuguese text is typed out one character at a time with a click sound, while the camera glides
 * to a matching position, and a final music and screen fade leads into scene 3. Update steps an
 * integer mode through a switch, and the numbers with no case are resting states while a text is
 * typing or fully shown. AnimateText and Update share delay_text and is_endtexting, which lets a
 * touch either finish the current text at once or move on to the next one. Awake forces portrait
 * and letterboxes the cameras to a 0.6 aspect.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HistoryControl : MonoBehaviour {
	public Transform MinhaCamera;
	public UnityEngine.UI.Text MeuTexto;
	public UnityEngine.UI.Image PanelFadeOut;
	public AudioClip MeuAudio;
	public AudioSource MusicBackground;

	AudioSource source;

	private string str;
	/// <summary>
	/// Seconds between typed characters; Update sets it to 0 so that AnimateText shows the whole
	/// text on its next step.
	/// </summary>
	private float delay_text = 0.03f;
	/// <summary>
	/// mode stays at -1, which matches no case, until Start sets it to 0; mode_cam 0 leaves the
	/// camera still, and 1 to 7 each pick a target position.
	/// </summary>
	private int mode = -1, mode_cam;
	private bool is_endtexting;

	Camera cameraObj;
	
	#region Proporção_Rect_Camera
	/// <summary>
	/// While this is true, touches do not advance mode; it is cleared when the first text starts
	/// and set again at the end.
	/// </summary>
	bool cutBloqued = true;

	/// <summary>
	/// Lowers the panel alpha by about 0.2 per second, so fully opaque to clear takes about 5 s;
	/// the tiny wait resumes roughly once a frame, and the loop ends once alpha drops below 0.
	/// </summary>
	public virtual IEnumerator FadeImageStart(){
		while(PanelFadeOut.color.a >= 0){
			Color clr = PanelFadeOut.color;
			clr.a -= 0.2f * Time.deltaTime;
			PanelFadeOut.color = clr;
			yield return new WaitForSeconds(0.0005f);
		}
	}
	
	public virtual void ForcePortrait(){
		// Target width-to-height ratio. For example, a 1080x1920 screen gives 0.5625/0.6 = 0.9375,
		// so the rect gets height 0.9375 and y 0.03125, with bars top and bottom; 1920x1080 gives
		// about 2.96, so width is about 0.34, centred at x about 0.33.
		float aspect = 0.6f;
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float screenAspect = screenWidth / screenHeight;
		float goalAspect = (screenAspect / aspect);
		Camera[] tuasCameras = (Camera[])Object.FindObjectsOfType(typeof(Camera));
		cameraObj = null;
		foreach (Camera cam in tuasCameras){
			// The camera with this name keeps its full-screen rect; every other camera is
			// letterboxed.
			if (cam.name == "CameraBackground")
				continue;
			cameraObj = cam;
			Rect rt;

			if( goalAspect < 1.0f ){
				rt = cameraObj.rect;
				rt.width = 1.0f;
				rt.height = goalAspect;
				rt.x = 0;
				rt.y = (1.0f - goalAspect) / 2.0f;
				cameraObj.rect = rt;
			} else {
				float newWidth = 1.0f / goalAspect;
				rt = cameraObj.rect;
				rt.width = newWidth;
				rt.height = 1.0f;
				rt.x = (1.0f - newWidth) / 2.0f;
				rt.y = 0;
				cameraObj.rect = rt;
			}
		}
	}

	
	/// <summary>
	/// Runs ForcePortrait 0.05 s after Awake requests portrait rather than at once, so the screen
	/// size is read after that request.
	/// </summary>
	public virtual IEnumerator WaitChangeOrientation(float s) {
		yield return new WaitForSeconds(s);
		ForcePortrait();
	}
	#endregion
	
	public virtual void Awake(){
		Screen.orientation = ScreenOrientation.Portrait;
		// Coroutines here are started by name so that the string form of StopCoroutine in Update
		// can stop AnimateText.
		StartCoroutine("WaitChangeOrientation", 0.05f);
		GameObject mainCamera = GameObject.Find("Main Camera");
		// Needs an object named "Main Camera" with an AudioSource on it.
		mainCamera.audio.volume = SaveLoad.optionsConf.musicVolume;
	}

	// Use this for initialization
	public virtual IEnumerator Start () {
		StartCoroutine("FadeImageStart");
		// Text begins 3 s after the fade-in starts, once Update picks up mode 0.
		yield return new WaitForSeconds(3);
		mode = 0;
	}

	public virtual IEnumerator AnimateText(string strComplete){
		is_endtexting = false;
		MeuTexto.text = string.Empty;
		char[] characters = strComplete.ToCharArray();
		for (int p=0; p<characters.Length;p++){
			// This is checked before every character, so setting delay_text to 0 mid-typing
			// replaces the partial text with the full one and ends the loop.
			if(delay_text == 0){
				MeuTexto.text = strComplete;
				break;
			}
			MeuTexto.text += characters[p];
			
			audio.PlayOneShot( MeuAudio, SaveLoad.optionsConf.effectsVolume );
			yield return new WaitForSeconds(delay_text);
		}
		// Marks the text as fully shown, whether it was typed out or skipped.
		is_endtexting = true;
	}
	
	public virtual IEnumerator FadeOutMusic(){
		// Lowers the volume by about 0.4 per second, so full volume fades out in roughly 2.5 s.
		while(MusicBackground.volume >= 0){
			MusicBackground.volume -= 0.4f * Time.deltaTime;
			yield return new WaitForSeconds(0.0005f);
		}
	}

	public virtual void Update () {
		if (cutBloqued == false) {
			if (Input.touchCount > 0) {
				// For example, from mode 1 a touch while typing gives 2 (delay becomes 0 and the
				// text completes), and the next touch sees delay 0 and gives 3. A touch after
				// typing has finished gives 3 directly. Each later text follows the same pattern,
				// three modes apart.
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					if (is_endtexting && delay_text != 0)
						mode += 2;
					else
						mode++;
				}
			}
		}

		switch (mode) {
		// Each text case starts its text and adds 1, so the following mode (1, 4, 7, ...) matches
		// no case and waits for a touch.
		case 0:
			delay_text = 0.03f;
			StartCoroutine ("AnimateText", "A humanidade sempre apresentou grande dificuldade no respeito a vida. Em um mundo governado por humanos, uns \"viveram\", outros morreram tentando.");
			cutBloqued = false;
			mode++;
			break;
		case 2:
			delay_text = 0;
			break;
		
		case 3: mode_cam=1;
			delay_text = 0.03f;
			// Stops any earlier typing so that two coroutines don't write to the text at once.
			StopCoroutine ("AnimateText"); 
			StartCoroutine ("AnimateText", "Em meados de 2312, a maioria das pessoas enfrentavam uma boa fase no mundo. Até essa data, a humanidade teve grandes conquistas científicas. Dos últimos " +
			        "5 problemas do milênio sobraram apenas 2, viagens turísticas eram feitas pelo sistema solar e \"vidas em outros planetas\" não era mais um mistério. A " +
			        "paisagem urbana era reflexo dos avanços tecnológicos. O crescimento sustentável esteve muito presente. Um pacto internacional pelo meio ambiente impedia as " +
			        "cidades de crescerem horizontalmente, e fez com que houvesse um maior cuidado com a natureza.");
			mode++;
			break;
		case 5:
			delay_text = 0;
			break;
			
		case 6: mode_cam=2;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "Uma organização chamada Spes, secretamente criada para impedir uma possível extinção da raça humana, soube que abateram um veículo espacial " + 
			         "próximo à Terra por meio de um informante na MILIBETHRE, Military Base of Extraterrestrial Threat Researches. O veículo abatido era estudado " +
			         "pela MILIBETRHE e continha uma criatura que morreu no ataque, da qual os restos também eram estudados. \n\r\n\r Em 2314, passados dois anos do " +
			         "ataque ao veículo extraterrestre, começa o massacre à humanidade.");
			mode++;
			break;
		case 8:
			delay_text = 0;
			break;
		case 9: mode_cam=3;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "O ataque durou cerca de um ano. Nesse período, o mundo foi preenchido com alienígenas que matavam sem tentativa de diálogo, mas, estranhamente, " +
			         "só atacavam os humanos, como se tivessem vindo com o exato objetivo de acabar com a humanidade.");
			mode++;
			break;
		case 11:
			delay_text = 0;
			break;
		case 12: mode_cam=4;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "Depois de conhecer a postura da MILIBETRHE sobre vida extraterretre, a Spes, no seu laboratório subterrâneo na antiga mina da Serra dos Carajás, " +
			         "vinha desenvolvendo estudos para uma provável transferência de humanos para um outro planeta. Infelizmente, havia chegado a hora de colocar esse " +
			         "projeto em prática.");
			mode++;
			break;
		case 14:
			delay_text = 0;
			break;
		case 15: mode_cam=5;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "O foco dos estudo da Spes foi o congelamento de organismos para preservação e tudo o que se relacionava com o transporte envolvido. " +
			         "A ideia foi enviar fetos em uma nave com uma inteligência artificial capaz de fornecer o necessário para a sobrevivência em outro planeta, " +
			         "mas sem a intervenção do que chamavam de \"a velha humanidade\".");
			mode++;
			break;
		case 17:
			delay_text = 0;
			break;
		case 18: mode_cam=6;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "A nave transportadora é, na verdade, uma grande parte do laboratório com robos, materiais e capacidade suficiente para se consertar e criar o que for " +
			         "necessário para a sobrevivência dos fetos. \n\r\n\r  Em meio ao ataque alienígena, o laboratório decolou, destruiu os alienigenas que sobraram e " +
			         "deixou o planeta, levando somente os fetos de sobreviventes.");
			mode++;
			break;
		case 20:
			delay_text = 0;
			break;
		case 21: mode_cam=7;
			delay_text = 0.03f;
			StopCoroutine ("AnimateText");
			StartCoroutine ("AnimateText", "Para evitar ser destruído e falhar em sua missão, o laboratório cria naves para percorrer o caminho até o novo destino da humanidade para explorar " +
			         "e destruir as ameaças à futura humanidade.");
			mode++;
			break;
		case 23:
			delay_text = 0;
			break;
		// Reached from 22 or 23 after the last text. The music fade starts only once because mode
		// moves on at once, and touches no longer count, so the fades run on to the load.
		case 24:
			cutBloqued = true;
			StartCoroutine("FadeOutMusic");
			mode++;
			break;
		case 25:
			// Darkens the panel by about 0.5 alpha per second, about 2 s from clear to opaque, and
			// then the next frame loads scene 3.
			Color clr = PanelFadeOut.color;
			clr.a += 0.5f * Time.deltaTime;
			PanelFadeOut.color = clr;
			if(PanelFadeOut.color.a >= 1) mode++;
			break;
		case 26:
			Application.LoadLevel(3);
			break;
		}

		// Each frame moves the camera by deltaTime*3 of the remaining distance (about 5% at 60
		// fps), so it eases in and slows near the target; after mode_cam 7 it stays at the last
		// target.
		if (mode_cam == 1) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (22.719f, 55.284f, 98.565f), Time.deltaTime * 3);
		else if (mode_cam == 2) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (-15.78f, 55.284f, 63.962f), Time.deltaTime * 3);
		else if (mode_cam == 3) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (22.719f, 55.284f, 63.962f), Time.deltaTime * 3);
		else if (mode_cam == 4) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (-15.78f, 55.284f, 29.359f), Time.deltaTime * 3);
		else if (mode_cam == 5) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (22.719f, 55.284f, 29.359f), Time.deltaTime * 3);
		else if (mode_cam == 6) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (-15.78f, 55.284f, -5.244f), Time.deltaTime * 3);
		else if (mode_cam == 7) MinhaCamera.transform.position = Vector3.Lerp (MinhaCamera.transform.position, new Vector3 (22.719f, 55.284f, -5.244f), Time.deltaTime * 3);
	}
}
