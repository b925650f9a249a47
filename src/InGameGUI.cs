/*
 * Runs the in-game interface for a portrait play screen: it spawns and configures the player ship
 * in Awake, tracks score, experience, level, gold and wave, and draws the HUD panel and modal
 * windows in OnGUI. A negative static gameMode means survival play, while a non-negative one
 * indexes a SaveLoad campaign profile, and progress is written back through SaveLoad as it
 * changes. Update reads touches and the gameOver flag to decide which window to raise. OnGUI shows
 * at most one modal window, chosen by a priority chain of boolean flags, and the window callbacks
 * set or clear those flags in turn. Restarting reloads the scene, carrying the chosen wave in the
 * static restartWave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    /// <summary>
    /// Toggled by the pause button in DrawPlayerPanel; while true, OnGUI shows the pause window and
    /// Update ignores restart touches.
    /// </summary>
    public bool pauseWindowActive = false;
    public UMJDemo_Joystick moveJoystick = null;
    public GUISkin skin;
	public int score;
    public int level;
    public bool restart;
    public bool gameOver;
    public bool bossWarning = false;
    public int waveNumber;
    /// <summary>
    /// Static, so it survives Application.LoadLevel reloads; Awake copies it into waveNumber, and
    /// both the wave selection window and UpdateBiggestWaveReached write it before a restart.
    /// </summary>
    public static int restartWave;
    /// <summary>
    /// A negative value selects survival play; zero or more is used directly as an index into
    /// saveLoad.campaignProfiles, so in that case it must be a valid profile index.
    /// </summary>
    public static int gameMode;
    /// <summary>
    /// Recomputed on every OnGUI from the camera viewport; pauseButton is relative to this panel,
    /// and Update maps the pair to touch coordinates.
    /// </summary>
    public Rect playerPanel;
    public Rect pauseButton;
	public float x, y, w, h, n, m;
	public Texture expBar, attention;
	
	private Rect recordSaveWindow;
	private Rect waveSelectionWindow;
	private Rect pauseWindow;
	private Rect confirmationWindow;
	
	private bool recordSaveWindowActive = false;
	/// <summary>
	/// Set once the record window is answered with either button, so Update stops reopening it and
	/// moves on to arming the restart.
	/// </summary>
	private bool recordWindowInteraction = false;
	private bool quitConfirmActive = false;
	private bool titleConfirmActive = false;
	private bool restartActivated = false;
	private bool waveSelectionError = false;
	private bool customizationConfirmActive = false;
	
	private Camera cameraObj;
	
	private SaveLoad saveLoad;
	
	private SaveLoad.SurvivalScoreEntry survivalData = new SaveLoad.SurvivalScoreEntry();
	
	private GameObject introMusicObject;
	private GameObject introMusicObjectPart2;
	
	/// <summary>
	/// Drives the boss warning flash: while true, tempColor moves toward opaque white, and while
	/// false, toward transparent.
	/// </summary>
	private bool isFadingOut = true;
	private Color tempColor = Color.white;
	
	/// <summary>
	/// Plays the SoundEffect component's clip at the saved effects volume; this needs that
	/// component and an AudioSource on this object.
	/// </summary>
	private void PlayClickSound() 
	{
		SoundEffect soundEffect = GetComponent<SoundEffect>();
		audio.PlayOneShot(soundEffect.soundEffect, SaveLoad.optionsConf.effectsVolume);
	}
	
	/// <summary>
	/// Letterboxes or pillarboxes the MainCamera viewport to a 0.625 width/height ratio and centres
	/// it. Example: 720x1280 gives aspect 0.5625 and scaleheight 0.9, so the viewport is full
	/// width, 0.9 high, at y 0.05; 1080x1440 gives aspect 0.75 and scaleheight 1.2, so the width is
	/// about 0.833 at x about 0.083.
	/// </summary>
	public void ForcePortrait()
	{
		const float targetAspect = 0.625f;
    	float windowaspect = (float)Screen.width / (float)Screen.height;
    	float scaleheight = windowaspect / targetAspect;  
		
		Camera[] cameras = FindObjectsOfType<Camera>();
		cameraObj = null;

    	foreach(Camera c in cameras) {
      		if(c.tag == "MainCamera") {
				cameraObj = c;
				break;
			}
    	}
	
    	// A scaleheight below 1 means the screen is narrower than the target, so the height
    	// shrinks and equal bars go above and below; otherwise the width shrinks and the bars go
    	// at the sides.
    	if (scaleheight < 1.0f)
    	{
        	Rect rect = cameraObj.rect;

	        rect.width = 1.0f;
	        rect.height = scaleheight;
	        rect.x = 0;
	        rect.y = (1.0f - scaleheight) / 2.0f;
        
	        cameraObj.rect = rect;
    	}
	
    else  
    {
    	float scalewidth = 1.0f / scaleheight;

	        Rect rect = cameraObj.rect;

	        rect.width = scalewidth;
	        rect.height = 1.0f;
	        rect.x = (1.0f - scalewidth) / 2.0f;
	        rect.y = 0;
	
	        cameraObj.rect = rect;         
	    }
	}
	
	/// <summary>
	/// Waits s seconds, then sizes the four window rectangles from the current Screen size and
	/// applies ForcePortrait. cameraObj is only assigned in ForcePortrait, so OnGUI's panel code
	/// catches NullReferenceException until this has run.
	/// </summary>
	IEnumerator WaitChangeOrientation (float s) {
		yield return new WaitForSeconds (s);
		recordSaveWindow = new Rect(Screen.width / 8.8f, Screen.height / 3.58f, Screen.width / 1.3f, Screen.height / 3.67f);
		waveSelectionWindow = new Rect(Screen.width / 8.8f, Screen.height / 3.58f, Screen.width / 1.3f, Screen.height / 4.51f);
		pauseWindow = new Rect(Screen.width / 12.27f, Screen.height / 2.8f, Screen.width / 1.20f, Screen.height / 5.3f);
		confirmationWindow = new Rect(Screen.width / 12.27f, Screen.height / 2.8f, Screen.width / 1.20f, Screen.height / 8.95f);
		ForcePortrait();
	}

    private void Awake()
    {
		// Layout that depends on the Screen size is left to the coroutine, which runs 0.05 s
		// later.
		Screen.orientation = ScreenOrientation.Portrait;
		StartCoroutine (WaitChangeOrientation (0.05f));
		
        this.gameOver = false;
        this.restart = false;
        saveLoad = GetComponent<SaveLoad>();
        survivalData.name = string.Empty;
        // Continues from the wave chosen before the last reload; the static default is zero.
        waveNumber = restartWave;
        
        GameObject objToSpawn = null;
        GameObject spaceShip;
        // Survival spawns the first ship prefab in plain white, with no profile upgrades.
        if (gameMode < 0)
        {
        	objToSpawn = Resources.Load("Prefabs/Exorion895_Low") as GameObject;
				
			spaceShip = ObjectPool.instance.GetObjectForType(objToSpawn, new Vector3(0, 0, 3.0f), Quaternion.identity, true);
			spaceShip.SetActive(true);
			spaceShip.renderer.material.color = Color.white;
        }
        else
        {
	       // Campaign picks the prefab from the profile's currentShip and tints it with that
	       // ship's saved r, g and b at full alpha.
	       if(saveLoad.campaignProfiles[gameMode].currentShip == 0)
	        {
	            objToSpawn = Resources.Load("Prefabs/Exorion895_Low") as GameObject;
	            
	        }
	        else if (saveLoad.campaignProfiles[gameMode].currentShip == 1)
	        {
	            objToSpawn = Resources.Load("Prefabs/Porticus_Low") as GameObject;
	        }
	        
	        spaceShip = ObjectPool.instance.GetObjectForType(objToSpawn, new Vector3(0, 0, 3.0f), Quaternion.identity, true);
			spaceShip.SetActive(true);
			spaceShip.renderer.material.color = new Color(saveLoad.campaignProfiles[gameMode].shipConf[saveLoad.campaignProfiles[gameMode].currentShip].r, 
															saveLoad.campaignProfiles[gameMode].shipConf[saveLoad.campaignProfiles[gameMode].currentShip].g,
															saveLoad.campaignProfiles[gameMode].shipConf[saveLoad.campaignProfiles[gameMode].currentShip].b
															, 1);
															
	        PlayerController player = spaceShip.GetComponent<PlayerController>();
			player.ChangeShotType(saveLoad.campaignProfiles[gameMode].shot);
			player.SpeedUp(saveLoad.campaignProfiles[gameMode].speed);
			player.FireRateUp(saveLoad.campaignProfiles[gameMode].firerate);
			player.ShieldUp(saveLoad.campaignProfiles[gameMode].shield);
			
			// The pending upgrades were just applied to the ship, so they are zeroed and saved,
			// which keeps a later Awake from applying them again.
			saveLoad.campaignProfiles[gameMode].speed = 0;
			saveLoad.campaignProfiles[gameMode].firerate = 0;
			saveLoad.campaignProfiles[gameMode].shield = 0;
			saveLoad.campaignProfiles[gameMode].shot = 0;
			saveLoad.SaveCampaignProfiles();
        }
        
        if (gameMode < 0)
        {
        	score = 0;
        }else
        {
        	// In campaign, score shows progress within the current level, so it starts from the
        	// saved exp instead of zero.
        	score = saveLoad.campaignProfiles[gameMode].exp;
        	level = saveLoad.campaignProfiles[gameMode].level;
        }
        
        introMusicObject = GameObject.Find("MusicIntro");
        introMusicObjectPart2 = GameObject.Find("MusicIntroPart2");
    }
    
    private void Update ()
    {
    	// A touch outside the pause button, while a restart is pending and the game is not paused,
    	// restarts play: campaign opens the wave selection window, and survival reloads the scene
    	// at wave 0.
    	if (Input.touchCount > 0)
    	{
    		// playerPanel and pauseButton are GUI rects with a top-left origin; this conversion
    		// puts them in the bottom-left origin that touch positions use.
    		Rect r = WindowControlRectToScreenRect(playerPanel, pauseButton);
    		
    		
    		if (!r.Contains(Input.GetTouch(0).position))
    		{    	
	    		if (!pauseWindowActive && restart)
				{
					if (Input.touchCount > 0)
						if (gameMode >= 0)
						{
							restartActivated = true;
						}else
						{
							restartWave = 0;
							DestroyCreditsMusicObject();
        					Application.LoadLevel(Application.loadedLevel);
						}
				}
			}
		}
		
		// Survival first raises the record window; once that is answered, or straight away in
		// campaign, restart is armed for the next touch.
		if (gameOver)
		{
			if (!recordWindowInteraction && gameMode < 0)
			{
				recordSaveWindowActive = true;
			}else
			{
				restart = true;
			}
		}
		
		// The colour is lerped by deltaTime*7 each frame, so at 60 fps alpha closes about 12% of
		// the remaining gap per frame. deltaTime is scaled, so the flash stops while timeScale is
		// 0.
		if (isFadingOut)
    	{
    		tempColor = Color.Lerp (tempColor, Color.white, Time.deltaTime * 7);
    	}
    	
    	if (!isFadingOut)
    	{
    		tempColor = Color.Lerp (tempColor, Color.clear, Time.deltaTime * 7);
    	}
    	
    	// The direction flips once alpha nears 0 or 1; on the first frame alpha is 1, so the flash
    	// starts by fading toward clear.
    	if (tempColor.a < 0.05f || tempColor.a > 0.95f)
    		isFadingOut = !isFadingOut;
    }

    void OnGUI()
    {
        // These assignments change the Console component's skin object itself, scaled to screen
        // width, so they persist across frames and affect everything drawn with that skin.
        GUI.skin = GetComponent<Console>().skin;
		GUI.skin.button.fontSize = Mathf.RoundToInt(Screen.width / 16.79f);
		GUI.skin.window.fontSize = Mathf.RoundToInt(Screen.width / 14.30f);
		GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.width / 15.90f);
		GUI.skin.textField.fontSize = Mathf.RoundToInt(Screen.width / 15.90f);
        
        if (bossWarning)
        {
        	Color tempColor = GUI.color;
        	GUI.color = this.tempColor;
        	GUI.DrawTexture(new Rect(Screen.width / 4, Screen.width / 1.5f, Screen.height / 3, Screen.height / 6), 
							attention); 		
			GUI.color = tempColor;
        }
        
        if (gameOver)
		{
			// Alignment, size and colour are changed for the two labels and restored afterwards,
			// because later labels in this frame use the same skin.
			TextAnchor defaultAnchor = GUI.skin.label.alignment;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.width / 7.90f);
			GUI.skin.label.normal.textColor = Color.red;
			GUI.Label(new Rect(Screen.width / 4, Screen.height / 2.29f, Screen.width / 1.97f, Screen.height / 11), "Game Over!");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.width / 15.90f);
			string restartMessage = "Toque na tela para reiniciar";
			GUI.Label(new Rect(Screen.width / 6.65f, Screen.height / 3.74f, Screen.width / 1.4f, Screen.height / 1.94f), restartMessage);
			GUI.skin.label.alignment = defaultAnchor;
		}
		
		// At most one modal window is drawn, in this priority: the confirmations, then pause,
		// record save, wave selection and the wave error. The confirmations share ID 0 and one
		// rectangle, and each result is stored back so that dragging persists.
		if (quitConfirmActive)
        {
            confirmationWindow = GUILayout.Window(0, confirmationWindow, ConfirmationWindow, "Deseja sair do jogo?");
        }else if (titleConfirmActive)
        {
            confirmationWindow = GUILayout.Window(0, confirmationWindow, ConfirmationWindow, "Deseja ir para o menu principal?");
        }else if (customizationConfirmActive)
        {
            skin.window.fontSize = Mathf.RoundToInt(Screen.width / 16.3f);
            confirmationWindow = GUILayout.Window(0, confirmationWindow, ConfirmationWindow, "Deseja voltar para o laboratório da Spes?", skin.window);
        }else if (pauseWindowActive)
        {
            pauseWindow = GUILayout.Window(2, pauseWindow, DrawPauseWindow, "Menu");
        }else if (recordSaveWindowActive)
        {
            recordSaveWindow = GUILayout.Window(1, recordSaveWindow, WriteRecordWindow, "Salve o seu record!");
        }else if (gameMode >= 0 && restartActivated)
        {
            waveSelectionWindow = GUILayout.Window(4, waveSelectionWindow, WaveSelectionWindow, "Selecione a onda");
        }
        else if (gameMode >= 0 && waveSelectionError)
        {
            waveSelectionWindow = GUILayout.Window(5, waveSelectionWindow, WaveSelectionErrorWindow, "Onda inválida!!");
        }
        
        // Before the coroutine sets cameraObj, the rect reads throw, and the panel is skipped for
        // that frame.
        try
		{
            // The panel spans the width of the camera viewport and is centred on screen, sitting
            // one percent of screen height higher. Its height keeps a 280:1024 ratio to its width,
            // scaled by the viewport height.
            playerPanel = new Rect((Screen.width - cameraObj.rect.width * Screen.width) / 2,
	                                        (Screen.height - cameraObj.rect.height * Screen.height) / 2 - Screen.height / 100,
	                                        Screen.width * cameraObj.rect.width,
	                                        (Screen.width * cameraObj.rect.width * 280f/1024f) * cameraObj.rect.height);
	        // Campaign and survival use different background styles from the public skin.
	        if (gameMode >= 0)
            {                            
				GUI.Window(3, playerPanel, DrawPlayerPanel, string.Empty, skin.customStyles[1]);
			}else
			{
				GUI.Window(3, playerPanel, DrawPlayerPanel, string.Empty, skin.customStyles[8]);
			}
		}
		catch (NullReferenceException)
		{
			//do nothing
		}
    }
    
    /// <summary>
    /// Fills survivalData from the typed name, the score and the wave, with the name limited to 10
    /// characters. The timestamp is taken the first time the window draws (Ticks 0 is the default
    /// DateTime), so it stays fixed while the player types.
    /// </summary>
    private void WriteRecordWindow (int windowID)
    {
        GUILayout.BeginVertical();
        
        survivalData.name = GUILayout.TextField(survivalData.name, 10);
        survivalData.score = score;
        survivalData.wave = waveNumber;
        if (survivalData.when.Ticks == 0)
        {
            survivalData.when = DateTime.Now;
        }
        
        GUILayout.Label("Pontos: " + score);
        GUILayout.Label("Onda: " + waveNumber);
        GUILayout.Label("Quando: " + survivalData.when.ToString("dd/MM/yyyy H:mm:ss zzz"));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Ok", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            if (saveLoad.highScoresSurvival.Count == 0)
            {
                saveLoad.highScoresSurvival.Add(survivalData);
            }else
            {
                // highScoresSurvival is kept highest first. The loop walks up from the bottom past
                // entries the new score meets or beats, then inserts below the first higher entry,
                // or at the top. Example: [900, 500, 200] with 600 skips 200 and 500, stops at 900
                // and inserts at index 1, giving [900, 600, 500, 200]. A tie goes above the
                // existing entry.
                for (int i = saveLoad.highScoresSurvival.Count - 1; i >= 0; i--)
                {
                    if (score >= saveLoad.highScoresSurvival[i].score && (i > 0))
                    {
                        continue;
                    }else if (score >= saveLoad.highScoresSurvival[i].score && (i == 0))
                    {
                        saveLoad.highScoresSurvival.Insert(i, survivalData);
                    }else
                    {
                        saveLoad.highScoresSurvival.Insert(i+1, survivalData);
                    }
                    break;
                }
                
                // Each save adds one entry, so removing index 16 keeps the list at 16 entries.
                if (saveLoad.highScoresSurvival.Count > 16)
                {
                    saveLoad.highScoresSurvival.RemoveAt(16);
                }
            }
            saveLoad.SaveSurvivalScores();
            recordWindowInteraction = true;
            recordSaveWindowActive = false;
        }
        // Cancel skips saving but still marks the window as answered, so Update arms the restart.
        if (GUILayout.Button("Cancelar", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            recordWindowInteraction = true;
            recordSaveWindowActive = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUI.DragWindow();
    }
    
    /// <summary>
    /// Lets a campaign player pick the restart wave, from 0 up to the profile's biggestWaveReached.
    /// </summary>
    private void WaveSelectionWindow (int windowID)
    {
        GUILayout.BeginVertical();
        
        GUILayout.BeginHorizontal();
        
        GUILayout.Label("Última onda alcançada: ");
        GUILayout.Label(saveLoad.campaignProfiles[gameMode].biggestWaveReached.ToString());
        
        GUILayout.EndHorizontal();
        
        GUILayout.BeginHorizontal();
        GUILayout.Label("Onda: ", GUILayout.Width(Screen.width / 6.83f), GUILayout.Height(Screen.height / 13.96f));
        try
        {
            // The field text is parsed every frame. An empty or non-numeric entry throws
            // FormatException and keeps the previous restartWave. The 9-character limit keeps any
            // digit string below Int32.MaxValue, so parsing cannot overflow.
            restartWave = Int32.Parse(GUILayout.TextField(restartWave.ToString(), 9, GUILayout.Height(Screen.height / 14.5f)));
            if (restartWave < 0 || restartWave > saveLoad.campaignProfiles[gameMode].biggestWaveReached)
            {
                waveSelectionError = true;
            }else
            {
                waveSelectionError = false;
            }
        }
        catch (FormatException)
        {
            //do nothing otherwise it fails while typing
        }
        GUILayout.EndHorizontal();
        
        
        // Ok closes this window in every case; the scene reloads only for a valid wave, and
        // otherwise OnGUI falls through to the error window.
        if (GUILayout.Button("Ok", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            restartActivated = false;
            if (!waveSelectionError)
            {
				DestroyCreditsMusicObject();
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        
        GUILayout.EndVertical();
        GUI.DragWindow();
    }
    
    /// <summary>
    /// Ok here reopens wave selection; restartWave still holds the invalid value, so the range
    /// check runs again.
    /// </summary>
    private void WaveSelectionErrorWindow (int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.Label("Digite uma onda entre 0 e " + saveLoad.campaignProfiles[gameMode].biggestWaveReached + ".", 
        				GUILayout.Height(Screen.height / 13.7f));
        if (GUILayout.Button("Ok", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            restartActivated = true;
            waveSelectionError = false;
        }
        
        GUILayout.EndVertical();
        GUI.DragWindow();
    }
    
    /// <summary>
    /// Each button only raises a confirmation flag. Those flags outrank pauseWindowActive in OnGUI,
    /// so the menu is replaced by the matching confirmation until it is answered. Customization is
    /// offered only in campaign.
    /// </summary>
    private void DrawPauseWindow (int windowID)
    {
        GUILayout.BeginVertical();
        
        if (GUILayout.Button("Título", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            titleConfirmActive = true;
        }
        
        if (gameMode >= 0)
        {
			if (GUILayout.Button("Customização", GUILayout.Height(Screen.height / 12.65f)))
			{
				PlayClickSound();
				customizationConfirmActive = true;
			}
		}
		
        if (GUILayout.Button("Sair do jogo", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            quitConfirmActive = true;
        }
        
        GUILayout.EndVertical();
        GUI.DragWindow();
    }
    
    private void DrawPlayerPanel (int windowID)
    {
		// A viewport narrower than the screen means side bars, so fonts scale with the panel
		// width; otherwise they scale with the panel height.
		if (cameraObj.rect.width != 1)
		{
			skin.customStyles[2].fontSize = Mathf.RoundToInt(playerPanel.width / 17.8f);
			skin.customStyles[3].fontSize = Mathf.RoundToInt(playerPanel.width / 17.8f);
     		skin.customStyles[4].fontSize = Mathf.RoundToInt(playerPanel.width / 17.8f);
			skin.customStyles[5].fontSize = Mathf.RoundToInt(playerPanel.width / 17.8f);
			skin.customStyles[7].fontSize = Mathf.RoundToInt(playerPanel.width / 30.24f);
		}else
		{
			skin.customStyles[2].fontSize = Mathf.RoundToInt(playerPanel.height / 4.98f);
			skin.customStyles[3].fontSize = Mathf.RoundToInt(playerPanel.height / 4.98f);
     		skin.customStyles[4].fontSize = Mathf.RoundToInt(playerPanel.height / 4.98f);
			skin.customStyles[5].fontSize = Mathf.RoundToInt(playerPanel.height / 4.98f);
			skin.customStyles[7].fontSize = Mathf.RoundToInt(playerPanel.height / 8.46f);
		}
        GUI.Label(new Rect(playerPanel.width / 2.70f, 
        					playerPanel.height / 5.1f, 
        					playerPanel.width / 7.20f, 
        					playerPanel.height / 5.43f), 
        					"Onda", 
        					skin.customStyles[2]);
        GUI.Label(new Rect(playerPanel.width / 1.87f, 
        					playerPanel.height / 5.1f, 
        					playerPanel.width / 4.03f, 
        					playerPanel.height / 5.43f), 
        					waveNumber.ToString(), 
        					skin.customStyles[3]);
        // The level threshold is 500*2^level: 500 at level 0 and 4000 at level 3. The bar is drawn
        // at that fraction of its full length, so exp 250 at level 0 fills half of it.
        if (gameMode >= 0)
        {
	        GUI.DrawTexture(new Rect(playerPanel.width/18.6f, 
	        						playerPanel.height/4.09f, playerPanel.width/3.36f * 
	        						saveLoad.campaignProfiles[gameMode].exp/(500f*Mathf.Pow(2,level)), 
	        						playerPanel.height/6.2f), 
									expBar); 
			GUI.Label(new Rect(playerPanel.width/17.96f,
								playerPanel.height/4.47f, 
								playerPanel.width/3.5f, 
								playerPanel.height/5.42f), 
								score.ToString() + "/" + (500f*Mathf.Pow(2,level)).ToString(), 
								skin.customStyles[7]);
			GUI.Label(new Rect(playerPanel.width/9f,
								playerPanel.height/1.86f, 
								playerPanel.width/4.09f, 
								playerPanel.height/5.43f), 
								saveLoad.campaignProfiles[gameMode].gold.ToString(), 
								skin.customStyles[5]);
			GUI.Label(new Rect(playerPanel.width/2.65f, 
								playerPanel.height/1.86f, 
								playerPanel.width/4.09f, 
								playerPanel.height/5.43f), 
								"Nível: " + level.ToString(), 
								skin.customStyles[2]);
        }else
        {
        	GUI.Label(new Rect(playerPanel.width / 9.00f,
					        	playerPanel.height / 4.82f,
					        	playerPanel.width / 4.09f, 
					        	playerPanel.height / 5.43f), 
					        	score.ToString(), 
					        	skin.customStyles[4]);
        }
        // Stored in the field so that Update can hit-test touches against the rectangle from the
        // latest OnGUI.
        pauseButton = new Rect(playerPanel.width / 1.333f, playerPanel.height / 46.2f, playerPanel.width / 3.54743f, playerPanel.height / 0.97f);
        if (GUI.Button(pauseButton, string.Empty, skin.customStyles[6]))
        {
        	PlayClickSound();
            // Pausing sets timeScale to 0 and pauses all audio; unpausing restores both and drops
            // any open confirmation.
            pauseWindowActive = !pauseWindowActive;
            if (pauseWindowActive)
            {
                AudioListener.pause = true;
                Time.timeScale = 0;
            }else
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                quitConfirmActive = false;
                titleConfirmActive = false;
                customizationConfirmActive = false;
            }
        }
    }
    
    /// <summary>
    /// Looks the object up by name at call time and does nothing when none exists; it is called
    /// before each scene change.
    /// </summary>
    private void DestroyCreditsMusicObject ()
    {
        GameObject introMusicCreditsObject = GameObject.Find("MusicIntroPart2");
        if (introMusicCreditsObject != null)
        {
			Destroy(introMusicCreditsObject);        	
        }
    }
    
    /// <summary>
    /// Yes acts on whichever confirmation flag is set: it quits the application, or it loads build
    /// index 0 or 1. timeScale and the audio pause are restored first, because both are global and
    /// outlive a scene load.
    /// </summary>
    private void ConfirmationWindow (int windowID)
    {
        GUILayout.BeginHorizontal();
        
        if (GUILayout.Button("Sim", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            if (quitConfirmActive)
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                Application.Quit();
            }else if (titleConfirmActive)
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                cameraObj.audio.Play();
                DestroyCreditsMusicObject();
                Application.LoadLevel(0);
            }
            else if (customizationConfirmActive)
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                cameraObj.audio.Play();
                DestroyCreditsMusicObject();
                Application.LoadLevel(1);
            }
            
            quitConfirmActive = false;
            titleConfirmActive = false;
            customizationConfirmActive = false;
        }
        
        if (GUILayout.Button("Não", GUILayout.Height(Screen.height / 12.65f)))
        {
            PlayClickSound();
            quitConfirmActive = false;
            titleConfirmActive = false;
            customizationConfirmActive = false;
        }
        GUILayout.EndHorizontal();
        GUI.DragWindow();
    }

    /// <summary>
    /// Update reacts to this flag from the next frame on.
    /// </summary>
    public void GameOver ()
    {
        gameOver = true;
    }

    /// <summary>
    /// Campaign exp carries across runs. When it reaches 500*2^level, the threshold is subtracted
    /// from both exp and score and the level rises. Example: at level 0, exp 480 plus 50 gives 530,
    /// which becomes exp 30 at level 1. The profile is saved on every call, while survival only
    /// adds to score.
    /// </summary>
    public void AddExpScore (int newScoreValue)
    {
        score += newScoreValue;
        if (gameMode >= 0)
        {
	        saveLoad.campaignProfiles[gameMode].exp += newScoreValue;
	        if (saveLoad.campaignProfiles[gameMode].exp >= 500 * Mathf.Pow(2, level))
	        {
	            saveLoad.campaignProfiles[gameMode].exp -= (int)(500 * Mathf.Pow(2, level));
	            score -= (int)(500 * Mathf.Pow(2, level));
	            saveLoad.campaignProfiles[gameMode].level++;
	            level++;
	        }
	        saveLoad.SaveCampaignProfiles();
        }
    }
    
    /// <summary>
    /// Campaign only: indexes campaignProfiles by gameMode and saves at once.
    /// </summary>
    public void AddGold ()
    {
        saveLoad.campaignProfiles[gameMode].gold++;
        saveLoad.SaveCampaignProfiles();
    }

    public void UpdateWave ()
    {
        waveNumber++;
    }

    /// <summary>
    /// Saves only on a new record, which also becomes the default restart wave.
    /// </summary>
    public void UpdateBiggestWaveReached ()
    {
        if (saveLoad.campaignProfiles[gameMode].biggestWaveReached < waveNumber)
        {
            saveLoad.campaignProfiles[gameMode].biggestWaveReached = waveNumber;
            restartWave = saveLoad.campaignProfiles[gameMode].biggestWaveReached;
            saveLoad.SaveCampaignProfiles();
        }
    }

    /// <summary>
    /// Converts a control rect, given relative to a GUI window, into bottom-left screen
    /// coordinates; window.height cancels out. Example: with Screen.height 1280, window.y -12.8,
    /// control.y 2 and control.height 100, y is 1280+12.8-2-100 = 1190.8.
    /// </summary>
    public Rect WindowControlRectToScreenRect (Rect window, Rect control)
    {
        return new Rect(window.x + control.x, 
                        Screen.height - window.y - window.height + (window.height - control.y - control.height),
                        control.width,
                        control.height);
    }
}
