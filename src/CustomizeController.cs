/*
 * Drives the ship customization menu. Awake forces landscape, letterboxes the cameras and loads
 * the campaign profile chosen by InGameGUI.gameMode from SaveLoad. It then shows the equipped ship
 * with its saved color and wires the HSV picker to that ship's material. Public handlers are
 * called from UI buttons to switch tabs, select items, and buy or equip ships, power-ups, shot
 * types and color editing. Purchases are checked against the number shown in goldText, and both
 * that text and the profile's gold are lowered, with each change saved through
 * SaveCampaignProfiles. Warning and confirmation panels disable the other buttons; Update animates
 * the wave panel and the fade-out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CustomizeController : MonoBehaviour
{
	public Text levelText, goldText, waveInput, warningText, confirmationQuestion, waveInfo;
	public GameObject colorScrollView, buyColorScrollView, warningsPanel, confirmationPanel, buyButton;
	public GameObject shipSpot, shipTab, powerUpTab, textureTab, colorTab;
	public GameObject currentShip;
	public Renderer shipRenderer;
	public HSVPicker picker;
	public RectTransform wavePanel;
	public Image fadeOutImage;
	/// <summary>
	/// waveSelOn is toggled by StartGameButtonClick and read by Update. isFadingOut is set by
	/// StartPlayScene. confirmationResult is written by HideConfirmationPanel or directly by
	/// SelectItemButton, and read by SelectShip after the confirmation panel closes.
	/// </summary>
	private bool waveSelOn, isFadingOut, confirmationResult;
	public Sprite itemStand, itemSelected;
	public AudioClip buySound, errorSound;
	private Camera cameraObj;
	private SaveLoad saveLoad;
	private AudioSource musicSource;
	/// <summary>
	/// Last item button given the itemSelected sprite; BuyEquipItemButton decides what to buy or
	/// equip from its name and its parent's name.
	/// </summary>
	private GameObject selectedItem;
	
	/// <summary>
	/// Fits every camera except the skipped one to a 1.6 aspect. At 1024x768 the window aspect is
	/// 1.333, so scaleHeight is 0.833 and the view is letterboxed with y = 0.083. At 1920x1080
	/// scaleHeight is 1.111, so the width becomes 0.9 and x = 0.05, which pillarboxes the view.
	/// </summary>
	public void ForceLandscape()
	{
		float targetAspect = 1.6f;
		float windowAspect = (float)Screen.width / (float)Screen.height;
		float scaleHeight = windowAspect / targetAspect;
		
		Camera[] cams = GameObject.FindObjectsOfType<Camera>();
		cameraObj = null;
		foreach (Camera cam in cams)
		{
			// Only "Black Field Camera" is skipped; the cameras after it in the array are still
			// letterboxed.
			if (cam.name == "Black Field Camera")
				continue;
			
			cameraObj = cam;
			if (scaleHeight < 1.0f)
			{
				Rect rect = cameraObj.rect;
				rect.width = 1.0f;
				rect.height = scaleHeight;
				rect.x = 0;
				rect.y = (1.0f - scaleHeight) / 2.0f;
				cameraObj.rect = rect;
			}
			else
			{
				float scaleWidth = 1.0f / scaleHeight;
				Rect rect = cameraObj.rect;
				rect.width = scaleWidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scaleWidth) / 2.0f;
				rect.y = 0;
				cameraObj.rect = rect;
			}
		}
		
		// musicSource comes from the first Canvas found; Update needs it for the music fade during
		// StartPlayScene.
		musicSource = FindObjectOfType<Canvas>().GetComponent<AudioSource>();	
	}
	
	/// <summary>
	/// Screen.width and Screen.height are read only after this delay, that is, after Awake has
	/// requested LandscapeRight.
	/// </summary>
	IEnumerator WaitChangeOrientation (float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ForceLandscape();
	}
	
	void Awake() 
	{
		Screen.orientation = ScreenOrientation.LandscapeRight;
		StartCoroutine (WaitChangeOrientation(0.05f));	
		//find SaveLoad script
		saveLoad = GetComponent("SaveLoad") as SaveLoad;
		// When CameraCanvas exists, saveLoad is fetched again from this same GameObject, this time
		// with the generic GetComponent.
		GameObject canvasObj = GameObject.Find("CameraCanvas");
		if(canvasObj != null)
			saveLoad = GetComponent<SaveLoad> ();
		if (saveLoad == null)
			Debug.Log("Cannot find 'Canvas' script");
  
		//initialize sounds
		audio.volume = SaveLoad.optionsConf.musicVolume;
		// Each shipSpot child that matches an owned shipConf by name gets its saved color through
		// the picker. Every match adds one more listener, but each listener writes to the
		// shipRenderer field rather than to a captured child, so all of them color whichever
		// renderer is current.
		for (int i = 0; i < shipSpot.transform.childCount; i++)
		{
			for (int j = 0; j < saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf.Count; j++)
			{
				if(shipSpot.transform.GetChild(i).name == saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[j].name)
				{
					//initialize picker color
					Color pickerColor = new Color(saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[j].r,
					                              saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[j].g,
					                              saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[j].b,
					                              1.0f);
					shipRenderer = shipSpot.transform.GetChild(i).renderer;
					picker.AssignColor(pickerColor);
					picker.onValueChanged.AddListener((color) =>
					                                  {
						shipRenderer.material.color = color;
					});
					// Invoking the event applies the saved color to the renderer right away,
					// without waiting for the user to move the picker.
					picker.onValueChanged.Invoke(pickerColor);
					// This break leaves only the inner loop, so each child takes the first
					// shipConf entry with its name.
					break;
				}
			}
		}
		levelText.text = "Nivel: " + saveLoad.campaignProfiles[InGameGUI.gameMode].level.ToString();
		goldText.text = saveLoad.campaignProfiles[InGameGUI.gameMode].gold.ToString();
		waveInput.text = InGameGUI.restartWave.ToString();
		waveInfo.text = "Selecione uma onda entre 0 e " + saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached.ToString() + ":";
		
		//initialize gos
		ShowEquipedShip();
	}
	
	/// <summary>
	/// Activates only the shipSpot child named like the current ship's shipConf, deactivates the
	/// rest, and points shipRenderer at the active one.
	/// </summary>
	private void ShowEquipedShip()
	{
		for (int i = 0; i < shipSpot.transform.childCount; i++)
		{
			if(shipSpot.transform.GetChild(i).name == saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].name)
			{
				shipSpot.transform.GetChild(i).gameObject.SetActive(true);
				shipRenderer = shipSpot.transform.GetChild(i).renderer;
			}
			else
			{
				shipSpot.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Refreshes labels and prices from the profile. A Name text containing a base label is reset
	/// to that label, then suffixed with the next level while the level is below 5, so repeated
	/// calls stay stable. Prices are (level+1)*10 for speed and (level+1)*12 for fire rate. For
	/// example, speed 2 shows "Velocidade 3" at 30, and fire rate 4 costs 60. At level 5 the price
	/// text is left as it was.
	/// </summary>
	private void RenamePowerUpsItems()
	{
		// Looked up by name, and GameObject.Find sees only active objects. TabButtonClick
		// activates powerUpTab before calling this.
		GameObject powerupsTab = GameObject.Find("PowerUpsTab");
		Text[] allPowerUpButtonText = powerupsTab.transform.GetComponentsInChildren<Text>();
		foreach (Text powerUpbuttonText in allPowerUpButtonText)
		{
			if(powerUpbuttonText.name == "Name")
			{
				if(powerUpbuttonText.text.Contains("Velocidade"))
				{
					powerUpbuttonText.text = "Velocidade";
					if (saveLoad.campaignProfiles[InGameGUI.gameMode].speed < 5)
					{
						powerUpbuttonText.text += " " + (saveLoad.campaignProfiles[InGameGUI.gameMode].speed + 1).ToString();
					}
				}
				else if(powerUpbuttonText.text.Contains("Taxa de disparos"))
				{
					powerUpbuttonText.text = "Taxa de disparos";
					if (saveLoad.campaignProfiles[InGameGUI.gameMode].firerate < 5)
					{
						powerUpbuttonText.text += " " + (saveLoad.campaignProfiles[InGameGUI.gameMode].firerate + 1).ToString();
					}
				}
			}
			else if(powerUpbuttonText.name == "Price")
			{
				if(powerUpbuttonText.transform.parent.name == "SpeedButton" &&
				   saveLoad.campaignProfiles[InGameGUI.gameMode].speed < 5)
				{
					powerUpbuttonText.text = ((saveLoad.campaignProfiles[InGameGUI.gameMode].speed + 1) * 10).ToString();
				}
				else if(powerUpbuttonText.transform.parent.name == "FireRateButton" &&
				        saveLoad.campaignProfiles[InGameGUI.gameMode].firerate < 5)
				{
					powerUpbuttonText.text = ((saveLoad.campaignProfiles[InGameGUI.gameMode].firerate + 1) * 12).ToString();
				}
			}
		}
	}
	
	public void StartGameButtonClick()
	{
		PlayClickSound();
		// Update slides wavePanel open or closed according to this flag.
		waveSelOn = !waveSelOn;
	}
	
	/// <summary>
	/// Makes the warning modal by disabling every active Button except those named OkButton.
	/// HideWarningsPanel re-enables them.
	/// </summary>
	void ShowMessage(string msg)
	{
		PlayWarningSound();
		Button[] allMenuButtons = GameObject.FindObjectsOfType<Button>();
		foreach (Button button in allMenuButtons)
		{
			if(button.name != "OkButton")
			{
				button.interactable = false;
			}
		}
		warningText.text = msg;
		warningsPanel.SetActive(true);
	}
	
	/// <summary>
	/// Disables every active Button except YesButton and NoButton. The answer reaches SelectShip
	/// through HideConfirmationPanel.
	/// </summary>
	void ShowConfirmation(string msg)
	{
		PlayWarningSound();
		Button[] allMenuButtons = GameObject.FindObjectsOfType<Button>();
		foreach (Button button in allMenuButtons)
		{
			if(button.name != "YesButton" && button.name != "NoButton")
			{
				button.interactable = false;
			}
		}
		confirmationQuestion.text = msg;
		confirmationPanel.SetActive(true);
	}
	
	public void HideConfirmationPanel(bool result)
	{
		PlayClickSound();
		Button[] allMenuButtons = GameObject.FindObjectsOfType<Button>();
		foreach (Button button in allMenuButtons)
		{
			if(button.name != "YesButton" && button.name != "NoButton")
			{
				button.interactable = true;
			}
		}
		// Stored before the panel is hidden, so SelectShip, which polls the panel's activeSelf,
		// reads the fresh answer when it resumes.
		confirmationResult = result;
		confirmationPanel.SetActive(false);
	}
	
	/// <summary>
	/// Color editing costs 15 gold, checked against goldText, so 20 becomes 5. The buy-color view
	/// is replaced by the picker view, and colorTab is pointed at it so TabButtonClick and
	/// SelectItemButton can tell that color editing is unlocked.
	/// </summary>
	public void BuyColor()
	{
		if(int.Parse(goldText.text) >= 15)
		{
			// Brings the display back to the equipped ship in case SelectShip was showing another
			// one.
			ShowEquipedShip();
			goldText.text = (int.Parse(goldText.text) - 15).ToString();
			saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= 15;
			saveLoad.SaveCampaignProfiles();
			buyColorScrollView.SetActive(false);
			colorScrollView.SetActive(true);
			colorTab = colorScrollView;
			PlayBuySound();
		}
		else
		{
			PlayWarningSound();
			ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
		}
	}
	
	/// <summary>
	/// Index 0 is ships, 1 power-ups, 2 textures, and any other value the color tab. colorTab
	/// refers either to the picker view or to the buy-color view, depending on whether color
	/// editing has been bought.
	/// </summary>
	public void TabButtonClick(int tabIndex)
	{
		PlayClickSound();
		buyButton.SetActive(false);
		switch (tabIndex)
		{
		case 0:
			shipTab.SetActive(true);
			powerUpTab.SetActive(false);
			textureTab.SetActive(false);
			colorTab.SetActive(false);
			break;
		case 1:
			shipTab.SetActive(false);
			powerUpTab.SetActive(true);
			RenamePowerUpsItems();
			textureTab.SetActive(false);
			colorTab.SetActive(false);
			break;
		case 2:
			shipTab.SetActive(false);
			powerUpTab.SetActive(false);
			textureTab.SetActive(true);
			colorTab.SetActive(false);
			break;
		default:
			shipTab.SetActive(false);
			powerUpTab.SetActive(false);
			textureTab.SetActive(false);
			colorTab.SetActive(true);
			break;
		}
		
		// The color is saved only when the picker view is the one shown.
		if(colorTab.name == "ColorScrollView" && colorTab.activeSelf)
		{
			SaveColor();
		}
	}
	
	/// <summary>
	/// Copies the RGBA of shipRenderer's material into the current ship's shipConf and writes the
	/// profiles. It is called before shipRenderer could point at a different ship.
	/// </summary>
	void SaveColor()
	{
		//save curent ship color
		saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].r = shipRenderer.material.color.r;
		saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].g = shipRenderer.material.color.g;
		saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].b = shipRenderer.material.color.b;
		saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].a = shipRenderer.material.color.a;
		saveLoad.SaveCampaignProfiles();
	}
	
	public void HideWarningsPanel()
	{
		PlayClickSound();
		Button[] allMenuButtons = GameObject.FindObjectsOfType<Button>();
		foreach (Button button in allMenuButtons)
		{
			if(button.name != "OkButton")
			{
				button.interactable = true;
			}
		}
		warningsPanel.SetActive(false);
	}
	
	void PlayClickSound()
	{
		// The click clip comes from the SoundEffect component on this GameObject; the volume comes
		// from the options.
		SoundEffect soundEffect = GetComponent<SoundEffect>();
		audio.PlayOneShot(soundEffect.soundEffect, SaveLoad.optionsConf.effectsVolume);
	}
	
	void PlayWarningSound()
	{
		audio.PlayOneShot(errorSound, SaveLoad.optionsConf.effectsVolume);
	}
	
	public void BackButtonClick()
	{
		PlayClickSound();
		// The color is saved before leaving, so picker changes made since the last save are kept.
		SaveColor();
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// isFadingOut makes Update fade the music and darken fadeOutImage for 2 seconds before the
	/// load. The first play of a profile marks sawIntro and loads scene 4; later plays load scene
	/// 3.
	/// </summary>
	IEnumerator StartPlayScene()
	{
		isFadingOut = true;
		fadeOutImage.enabled = true;
		yield return new WaitForSeconds(2f);
		if(saveLoad.campaignProfiles[InGameGUI.gameMode].sawIntro)
			Application.LoadLevel(3);
		else
		{
			saveLoad.campaignProfiles[InGameGUI.gameMode].sawIntro = true;
			saveLoad.SaveCampaignProfiles();
			Application.LoadLevel(4);
		}
	}
	
	/// <summary>
	/// The wave must parse and lie within 0 to biggestWaveReached inclusive. With a maximum of 7,
	/// "7" starts the game, while "8" or "abc" shows the warning. The color is saved either way.
	/// </summary>
	public void PlayButtonClick()
	{
		SaveColor();
		int wave;
		if(int.TryParse(waveInput.text, out wave) && wave >= 0 && wave <= saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached)
		{
			PlayClickSound();
			InGameGUI.restartWave = wave;
			StartCoroutine(StartPlayScene()); 
		}
		else
		{
			PlayWarningSound();
			ShowMessage("Digite uma onda entre 0 e " + saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached + ".");
		}
	}
	
	/// <summary>
	/// Waits frame by frame while the confirmation panel is open and does nothing if the answer was
	/// no. The button at index is the clicked button itself, so the "b_desabilitado" sprite check
	/// tests whether that button is disabled. Both branches save the color and switch colorTab to
	/// the buy-color view, which ends color editing.
	/// </summary>
	IEnumerator SelectShip(GameObject button, int index)
	{
		while(confirmationPanel.activeSelf)
			yield return new WaitForSeconds(0);
		if(confirmationResult)
		{
			if(button.transform.parent.GetChild(index).GetComponent<Image>().sprite.name != "b_desabilitado")
			{
				// For a ship other than the equipped one, the buy button appears with "Equipar" if
				// a shipConf named like the button exists, or "Comprar" otherwise.
				if(saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].name + "Button" != button.name)
				{
					SaveColor();
					colorTab = buyColorScrollView;
					
					//test if ship is buyed
					buyButton.SetActive(true);
					bool shipBuyed = false;
					// A ship counts as owned when some shipConf name plus "Button" equals the
					// button's name.
					for (int i = 0; i < saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf.Count; i++)
					{
						if(saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[i].name + "Button" == button.name)
						{
							shipBuyed = true;
						}
					}
					if(shipBuyed)
					{
						buyButton.GetComponentInChildren<Text>().text = "Equipar";
					}
					else
					{
						buyButton.GetComponentInChildren<Text>().text = "Comprar";
					}
				}
				
				button.GetComponent<Image>().sprite = itemSelected;
				selectedItem = button;
			}
			else
			{
				SaveColor();
				colorTab = buyColorScrollView;
			}
			
			//Show selected ship
			for (int i = 0; i < shipSpot.transform.childCount; i++)
			{
				if(shipSpot.transform.GetChild(i).name + "Button" == button.name)
				{
					shipSpot.transform.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					shipSpot.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Resets every sibling button, except those with the disabled sprite, to itemStand and hides
	/// the buy button. A ship click goes through SelectShip; any other item is marked selected and
	/// offered for purchase.
	/// </summary>
	public void SelectItemButton(Object button)
	{
		for (int i = 0; i < (button as GameObject).transform.parent.childCount; i++)
		{
			if((button as GameObject).transform.parent.GetChild(i).name != (button as GameObject).name)
			{
				if((button as GameObject).transform.parent.GetChild(i).GetComponent<Image>().sprite.name != "b_desabilitado")
				{
					(button as GameObject).transform.parent.GetChild(i).GetComponent<Image>().sprite = itemStand;
				}
			}
			else 
			{
				buyButton.SetActive(false);
				
				if((button as GameObject).transform.parent.name == "ShipsTab")
				{
					// The question is asked only when the picker view is unlocked and a ship other
					// than the equipped one is clicked. Otherwise the answer is set to yes.
					if(colorTab.name == "ColorScrollView" && (saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip].name + "Button") != button.name)
					{
						ShowConfirmation("Selecionar outra nave fará com que a cor atual seja aplicada e encerrará a compra de cor feita. Tem certeza que deseja exibir outra nave?");
					}
					else
					{
						confirmationResult = true;
					}
					
					// ShowConfirmation activates the panel before this coroutine starts, so
					// SelectShip waits for the new answer instead of reading the stale one.
					StartCoroutine(SelectShip((button as GameObject), i));
				}
				else
				{
					(button as GameObject).GetComponent<Image>().sprite = itemSelected;
					selectedItem = button as GameObject;
					
					buyButton.SetActive(true);
					buyButton.GetComponentInChildren<Text>().text = "Comprar";
				}
			}
		}
	}
	
	void PlayBuySound()
	{
		audio.PlayOneShot(buySound, SaveLoad.optionsConf.effectsVolume);
	}
	
	/// <summary>
	/// Dispatches on the buy button's label: "Comprar" buys the selected item, and any other label
	/// equips the selected ship.
	/// </summary>
	public void BuyEquipItemButton(Object text)
	{
		if((text as GameObject).GetComponent<Text>().text == "Comprar")
		{
			if(selectedItem.transform.parent.name == "ShipsTab")
			{
				for (int i = 0; i < saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf.Count; i++)
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[i].name + "Button" == selectedItem.name)
					{
						PlayWarningSound();
						ShowMessage("Você já possui esta nave.");
						return;
					}
				}
				
				// Price and name are read from the child Text objects named "Price" and "Name" on
				// the selected button.
				Text[] itemPricesAndNames = selectedItem.GetComponentsInChildren<Text>();
				string price = string.Empty;
				string name = string.Empty;
				
				foreach (Text itemText in itemPricesAndNames)
				{
					if(itemText.gameObject.name == "Price")
					{
						price = itemText.text;
					}
					else if(itemText.gameObject.name == "Name")
					{
						name = itemText.text;
					}
				}
				
				if(int.Parse(goldText.text) >= int.Parse(price))
				{
					goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
					saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
					// The new ShipConf gets only a name; its color fields keep their defaults
					// until SaveColor writes them.
					SaveLoad.ShipConf shipConf = new SaveLoad.ShipConf();
					shipConf.name = name;
					saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf.Add(shipConf);
					PlayBuySound();
					saveLoad.SaveCampaignProfiles();
				}
				else
				{
					PlayWarningSound();
					ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
				}
			}
			else if(selectedItem.transform.parent.name == "PowerUpsTab")
			{
				// Speed and fire rate are capped at 5 and shield at 1. Shot buttons set shot to 0,
				// 1 or 2 and charge the price again each time the type is switched.
				Text[] itemPrices = selectedItem.GetComponentsInChildren<Text>();
				string price = string.Empty;
				
				foreach (Text itemText in itemPrices)
				{
					if(itemText.gameObject.name == "Price")
					{
						price = itemText.text;
					}
				}
				
				if(selectedItem.name == "SpeedButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].speed < 5)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].speed++;
							saveLoad.SaveCampaignProfiles();
							// Refreshes the label and price for the next level. For example, with
							// speed 2, price "30" and gold 50, the purchase leaves gold 20, speed
							// 3, the label "Velocidade 4" and the price "40".
							RenamePowerUpsItems();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já possui o nível máximo de velocidade.");
					}
				}
				else if(selectedItem.name == "FireRateButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].firerate < 5)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].firerate++;
							saveLoad.SaveCampaignProfiles();
							RenamePowerUpsItems();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já possui o nível máximo de taxa de disparos.");
					}
				}
				else if(selectedItem.name == "ShieldButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].shield < 1)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].shield++;
							saveLoad.SaveCampaignProfiles();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já possui escudo.");
					}
				}
				else if(selectedItem.name == "SimpleShotButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].shot != 0)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].shot = 0;
							saveLoad.SaveCampaignProfiles();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já está usando esse tipo de disparo.");
					}
				}
				else if(selectedItem.name == "SpiralShotButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].shot != 1)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].shot = 1;
							saveLoad.SaveCampaignProfiles();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já está usando esse tipo de disparo.");
					}
				}
				else if(selectedItem.name == "HomingMissileButton")
				{
					if(saveLoad.campaignProfiles[InGameGUI.gameMode].shot != 2)
					{
						if(int.Parse(goldText.text) >= int.Parse(price))
						{
							goldText.text = (int.Parse(goldText.text) - int.Parse(price)).ToString();
							saveLoad.campaignProfiles[InGameGUI.gameMode].gold -= int.Parse(price);
							saveLoad.campaignProfiles[InGameGUI.gameMode].shot = 2;
							saveLoad.SaveCampaignProfiles();
							PlayBuySound();
						}
						else
						{
							PlayWarningSound();
							ShowMessage("Você não possui moedas suficientes para realizar esta compra.");
						}
					}
					else
					{
						PlayWarningSound();
						ShowMessage("Voce já está usando esse tipo de disparo.");
					}
				}
			}
		}
		else
		{
			//equip
			for (int i = 0; i < saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf.Count; i++)
			{
				if(saveLoad.campaignProfiles[InGameGUI.gameMode].shipConf[i].name + "Button" == selectedItem.name)
				{
					// If no owned shipConf matches, currentShip stays as it was.
					saveLoad.campaignProfiles[InGameGUI.gameMode].currentShip = i;
					break;
				}
			}
			ShowEquipedShip();
			saveLoad.SaveCampaignProfiles();
		}
		
		// Re-runs selection on the same item so the sprites, the buy button and the shown ship
		// refresh. After a ship purchase the label becomes "Equipar"; after equipping, the ship is
		// current, so the buy button stays hidden.
		SelectItemButton(selectedItem);
	}
	
	//	Update is called every frame, if the MonoBehaviour is enabled.
	void Update()
	{
		if(waveSelOn)
		{
			// Eases offsetMax toward the open offset (0,145). At 60 fps the factor is 20/60, so
			// about a third of the remaining distance is covered each frame.
			wavePanel.offsetMax = Vector2.Lerp(wavePanel.offsetMax, new Vector2(0, 145), Time.deltaTime * 20f);
		}
		else if(!waveSelOn)
		{
			wavePanel.offsetMax = Vector2.Lerp(wavePanel.offsetMax, Vector2.zero, Time.deltaTime * 20f);
		}
		
		if(isFadingOut)
		{
			// At 60 fps about 7.5% of the remaining volume and color difference is removed each
			// frame during the 2-second wait in StartPlayScene.
			musicSource.volume = Mathf.Lerp(musicSource.volume, 0f, Time.deltaTime * 4.5f);
			fadeOutImage.color = Color.Lerp(fadeOutImage.color, Color.black, Time.deltaTime * 4.5f);
		}
	}
}
