/*
 * Draws the title-screen menu with Unity's immediate-mode GUI and sends the player to credits,
 * survival or a campaign profile. OnGUI draws the main button column, then a window for each panel
 * (mode selection, profile list, options, records). Each window's offset is eased toward an
 * on-screen or off-screen target, depending on boolean flags that the window callbacks flip.
 * Opening a panel also pushes the main column's offset away, and a closing panel keeps drawing
 * until it is within one unit of its resting offset. Settings and profiles come from the SaveLoad
 * component and its static optionsConf, while the static InGameGUI.gameMode and restartWave fields
 * carry the chosen mode and starting wave into the scene that gets loaded.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

public class MainGUI : MonoBehaviour {

    //visual options
    public GUISkin skin;
    public Texture button;
    /// <summary>
    /// Found by name in Awake; Update copies the music volume onto its AudioSource every frame.
    /// </summary>
    GameObject mainCamera;
    
    //system variables
    public float x, y, w, h;
    public float n;

    /// <summary>
    /// Offset of the main button column: options push mainX to +1200, records to -1200, and mode
    /// selection pushes mainY to -2000, each eased back to 0 on close.
    /// </summary>
    float mainX, mainY;
    /// <summary>
    /// Only modeSelectionY is initialised to 2000, so the mode window starts below the screen;
    /// modeSelectionX starts at 0 and is moved sideways by the profile list.
    /// </summary>
    float modeSelectionX, modeSelectionY = 2000;
    /// <summary>
    /// Resting off-screen offsets: profiles and options wait 1200 to the left, records 1200 to the
    /// right.
    /// </summary>
    float profileSelectionX = -1200, profileSelectionY;
    float recordsX = 1200, optionsX = -1200;

    Rect recordsWindow, optionsWindow, startingGameWindow, waveSelectionWindow, profileSelectionWindow;
    Vector2 recordsPosition, optionsPosition, profilesPosition;

    /// <summary>
    /// These flags drive OnGUI; the window callbacks set them and the next OnGUI pass animates the
    /// matching panel in or out.
    /// </summary>
    bool mainMenuVisible = true;
    bool quitConfirmationVisible;
    bool recordsClicked;
    bool startGameClicked;
    bool waveSelectionError;
    bool campaignClicked, creatingEditingProfile;
    bool profileDeleteConfirmation;
    bool optionsClicked;
    SaveLoad saveLoad;
    /// <summary>
    /// Working copy for the create/edit dialog; when editing only the name is copied in, so
    /// Cancelar leaves the stored profile untouched.
    /// </summary>
    SaveLoad.CampaignProfiles campaignData;
    /// <summary>
    /// Captured when Deletar is pressed and removed only once Sim confirms.
    /// </summary>
    int profileDeletingIndex;

    /// <summary>
    /// Shared by all three dialogs and recomputed from the screen size at the start of every OnGUI
    /// call.
    /// </summary>
    Rect quitConfirmation;

    void Update() {
        // Runs every frame, so moving the music slider is heard immediately, before the options
        // are saved.
        mainCamera.audio.volume = SaveLoad.optionsConf.musicVolume;
    }

    void PlayClickSound() {
        // Needs a SoundEffect component and an AudioSource on this same GameObject; the clip plays
        // at the static effects volume.
        SoundEffect soundEffect = GetComponent<SoundEffect>();
        audio.PlayOneShot(soundEffect.soundEffect, SaveLoad.optionsConf.effectsVolume);
    }

    void QuitConfirmationWindow(int windowID) {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Sim", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            Application.Quit();
        }
        if (GUILayout.Button("Não", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // Sair hid the main menu before showing this dialog, so Não flips both flags back; the
            // early return closes the horizontal group and skips DragWindow.
            if (mainMenuVisible == false) {
                mainMenuVisible = !mainMenuVisible;
                quitConfirmationVisible = !quitConfirmationVisible;
                GUILayout.EndHorizontal();
                return;
            }
        }
        GUILayout.EndHorizontal();
        GUI.DragWindow();
    }

    void ProfileDeleteConfirmationWindow(int windowID) {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Sim", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // Removes by the index stored when Deletar was pressed and saves at once; nothing
            // restores the profile afterwards.
            saveLoad.campaignProfiles.RemoveAt(profileDeletingIndex);
            saveLoad.SaveCampaignProfiles();
            profileDeleteConfirmation = !profileDeleteConfirmation;
        }
        if (GUILayout.Button("Não", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            profileDeleteConfirmation = !profileDeleteConfirmation;
            GUILayout.EndHorizontal();
            return;
        }
        GUILayout.EndHorizontal();
        GUI.DragWindow();
    }
 
    void OnGUI() {
        // Example on a 720×1280 screen: x ≈ 148, y = 512, width ≈ 436, height ≈ 178.
        quitConfirmation.x = Screen.width / 4.86f;
        quitConfirmation.y = Screen.height / 2.5f;
        quitConfirmation.width = Screen.width / 1.65f;
        quitConfirmation.height = Screen.height / 7.2f;

        GUI.skin = skin;

        // Skin metrics are recomputed from the screen size on every call, so sizes follow the
        // current resolution.
        GUI.skin.horizontalSlider.fixedHeight = Mathf.RoundToInt(Screen.height / 16.6f);
        GUI.skin.horizontalSlider.overflow.bottom = Mathf.RoundToInt(Screen.height / -43.01f);
        GUI.skin.horizontalSlider.overflow.top = Mathf.RoundToInt(Screen.height / -43.01f);
        GUI.skin.horizontalSliderThumb.fixedWidth = Mathf.RoundToInt(Screen.width / 18.04f);

        // Example: a 720-pixel-wide screen gives 720 / 16.79 ≈ 42.9, rounded to 43. These
        // assignments also restore the sizes that ProfileSelectWindow and the delete dialog
        // change.
        GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.width / 16.79f);
        GUI.skin.button.fontSize = Mathf.RoundToInt(Screen.width / 16.79f);
        GUI.skin.window.fontSize = Mathf.RoundToInt(Screen.width / 14.3f);
        GUI.skin.textField.fixedHeight = Mathf.RoundToInt(Screen.height / 14.49f);

        GUI.skin.verticalScrollbar.fixedWidth = Screen.width / 17.78f;
        GUI.skin.horizontalScrollbar.fixedHeight = Screen.height / 30.9f;

        // The area is shifted by mainX and mainY, so panels push the column off-screen by
        // animating those two offsets.
        GUILayout.BeginArea(new Rect(Screen.width / 13.19f + mainX, mainY + Screen.height / 3f, Screen.width / 1.18f, Screen.height / 2.28f));
        GUILayout.BeginVertical();

        if (mainMenuVisible == true) {
            if (GUILayout.Button("Iniciar o jogo", GUILayout.Height(Screen.height / 14.43f))) {
                PlayClickSound();
                startGameClicked = true;
            }

            if (GUILayout.Button("Records", GUILayout.Height(Screen.height / 14.43f))) {
                PlayClickSound();
                recordsClicked = true;
            }
            if (GUILayout.Button("Opções", GUILayout.Height(Screen.height / 14.43f))) {
                PlayClickSound();
                optionsClicked = true;
            }
            if (GUILayout.Button("Créditos", GUILayout.Height(Screen.height / 14.43f))) {
                // Loads scene index 2 directly, without the click sound.
                Application.LoadLevel(2);
            }

            if (GUILayout.Button("Sair", GUILayout.Height(Screen.height / 14.43f))) {
                PlayClickSound();
                // Flipping both hides the menu buttons while the quit dialog is up.
                mainMenuVisible = !mainMenuVisible;
                quitConfirmationVisible = !quitConfirmationVisible;
            }
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();

        if (campaignClicked) {
            // While the create/edit or delete dialog is open, the profile list is not drawn and
            // its slide pauses.
            if (!creatingEditingProfile && !profileDeleteConfirmation) {
                profileSelectionWindow = GUILayout.Window(3, new Rect(Screen.width / 13.19f + profileSelectionX, profileSelectionY + Screen.height / 3f, Screen.width / 1.18f, Screen.height / 1.63f), ProfileSelectWindow, "Selecione o perfil");
                // Each pass closes deltaTime*5 of the remaining gap. At deltaTime 0.02 the factor
                // is 0.1, so -1200 becomes -1080, then -972. OnGUI runs once per GUI event, so
                // this step can repeat several times in a frame. Since the approach never lands
                // exactly, closing branches stop drawing within one unit of the target.
                profileSelectionX = Mathf.Lerp(profileSelectionX, 0, Time.deltaTime * 5);
                // Pushes the mode window 1200 to the right while the profile list is shown.
                modeSelectionX = Mathf.Lerp(modeSelectionX, 1200, Time.deltaTime * 5);
            }
        }
        else {
            // Keeps drawing the list while it slides out; beyond -1199 it is skipped until
            // campaignClicked is set again.
            if (profileSelectionX > -1199) {
                profileSelectionWindow = GUILayout.Window(3, new Rect(Screen.width / 13.19f + profileSelectionX, profileSelectionY + Screen.height / 3f, Screen.width / 1.18f, Screen.height / 1.63f), ProfileSelectWindow, "Selecione o perfil");
                profileSelectionX = Mathf.Lerp(profileSelectionX, -1200, Time.deltaTime * 5);
                modeSelectionX = Mathf.Lerp(modeSelectionX, 0, Time.deltaTime * 5);
            }
        }

        if (startGameClicked) {
            // Window IDs: options uses 1, records 4, and the three dialogs all use 0.
            startingGameWindow = GUILayout.Window(2, new Rect(Screen.width / 13.19f + modeSelectionX, modeSelectionY + Screen.height / 3f, Screen.width / 1.18f, Screen.height / 5.13f), GameModeWindow, "Selecione o modo de jogo");
            // The mode window rises from 2000 to 0 while the main column moves up toward -2000.
            modeSelectionY = Mathf.Lerp(modeSelectionY, 0, Time.deltaTime * 5);
            mainY = Mathf.Lerp(mainY, -2000, Time.deltaTime * 5);
        }
        else {
            if (modeSelectionY < 1999) {
                startingGameWindow = GUILayout.Window(2, new Rect(Screen.width / 13.19f + modeSelectionX, modeSelectionY + Screen.height / 3f, Screen.width / 1.18f, Screen.height / 5.13f), GameModeWindow, "Selecione o modo de jogo");
                modeSelectionY = Mathf.Lerp(modeSelectionY, 2000, Time.deltaTime * 5);
                mainY = Mathf.Lerp(mainY, 0, Time.deltaTime * 5);
            }
        }

        if (optionsClicked) {
            optionsWindow = GUILayout.Window(1, new Rect(Screen.width / 12.26f + optionsX, Screen.height / 3f, Screen.width / 1.2f, Screen.height / 1.7f), OptionsWindow, "Opções");
            optionsX = Mathf.Lerp(optionsX, 0, Time.deltaTime * 5);
            // Options and records move mainX in opposite directions, so the column leaves on the
            // side away from the entering panel.
            mainX = Mathf.Lerp(mainX, +1200, Time.deltaTime * 5);
        }
        else {
            if (optionsX > -1199) {
                optionsWindow = GUILayout.Window(1, new Rect(Screen.width / 12.26f + optionsX, Screen.height / 3f, Screen.width / 1.2f, Screen.height / 1.7f), OptionsWindow, "Opções");
                optionsX = Mathf.Lerp(optionsX, -1200, Time.deltaTime * 5);
                mainX = Mathf.Lerp(mainX, 0, Time.deltaTime * 5);
            }
        }

        if (recordsClicked) {
            recordsWindow = GUILayout.Window(4, new Rect(Screen.width / 12.26f + recordsX, Screen.height / 3f, Screen.width / 1.2f, Screen.height / 1.7f), RecordsWindow, "Records");
            recordsX = Mathf.Lerp(recordsX, 0, Time.deltaTime * 5);
            mainX = Mathf.Lerp(mainX, -1200, Time.deltaTime * 5);
        }
        else {
            if (recordsX < 1199) {
                recordsWindow = GUILayout.Window(4, new Rect(Screen.width / 12.26f + recordsX, Screen.height / 3f, Screen.width / 1.2f, Screen.height / 1.7f), RecordsWindow, "Records");
                recordsX = Mathf.Lerp(recordsX, 1200, Time.deltaTime * 5);
                mainX = Mathf.Lerp(mainX, 0, Time.deltaTime * 5);
            }
        }

        // Dialogs are drawn after the panels, and each writes its result back into the shared
        // rect.
        if (quitConfirmationVisible) {
            quitConfirmation = GUILayout.Window(0, quitConfirmation, QuitConfirmationWindow, "Deseja sair do jogo?");
        }

        if (profileDeleteConfirmation) {
            // Smaller window font for this longer title; OnGUI's normal window font size is
            // reapplied at the top of the next call.
            GUI.skin.window.fontSize = Mathf.RoundToInt(Screen.width / 20f);
            quitConfirmation = GUILayout.Window(0, quitConfirmation, ProfileDeleteConfirmationWindow, "Certeza que deseja excluir este perfil?");
        }

        if (creatingEditingProfile) {
            quitConfirmation = GUILayout.Window(0, quitConfirmation, CreateEditProfileWindow, "Criando/Editando perfil");
        }
    }

    void RecordsWindow(int windowID) {
        GUILayout.BeginVertical();
        recordsPosition = GUILayout.BeginScrollView(recordsPosition);

        float amount;
        // Shows at most the first 15 entries of highScoresSurvival; an empty list shows only the
        // Título button.
        if (saveLoad.highScoresSurvival.Count > 15) {
            amount = 15;
        }
        else {
            amount = saveLoad.highScoresSurvival.Count;
        }

        for (int i = 0; i < amount; i++) {
            GUILayout.BeginHorizontal();

            string suffix;
            switch (i) {
                case 0:
                    suffix = "°";
                    break;
                case 1:
                    suffix = "°";
                    break;
                case 2:
                    suffix = "°";
                    break;
                default:
                    suffix = "°";
                    break;
            }
            // The rank box uses the skin's first custom style; the sizes assigned to that style
            // below stay on the skin and apply to every later draw with it.
            GUILayout.Box((i + 1) + suffix, skin.customStyles[0]);
            skin.customStyles[0].fixedWidth = Screen.width / 6.4f;
            skin.customStyles[0].fixedHeight = Screen.height / 8.41f;
            skin.customStyles[0].fontSize = Mathf.RoundToInt(Screen.width / 16.79f);

            GUI.skin.box.fontSize = Mathf.RoundToInt(Screen.width / 16.79f);
            GUI.skin.box.fixedHeight = Screen.height / 8.41f;
            // One box per entry, with name, score, wave and when on separate lines.
            GUILayout.Box("Nome: " + saveLoad.highScoresSurvival[i].name + Environment.NewLine +
                          "Pontos: " + saveLoad.highScoresSurvival[i].score + Environment.NewLine +
                          "Onda: " + saveLoad.highScoresSurvival[i].wave + Environment.NewLine +
                          "Quando: " + saveLoad.highScoresSurvival[i].when);

            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView();
        // Clearing the flag lets OnGUI slide the window back out to 1200.
        if (GUILayout.Button("Título", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            recordsClicked = false;
        }
        GUILayout.EndVertical();
    }

    void OptionsWindow(int windowID) {
        GUILayout.BeginVertical();
        optionsPosition = GUILayout.BeginScrollView(optionsPosition);
        GUILayout.Label("Volume das musicas");
        // The sliders write straight into the static options, clamped to 0–1; Update applies the
        // music value at once.
        SaveLoad.optionsConf.musicVolume = GUILayout.HorizontalSlider(SaveLoad.optionsConf.musicVolume, 0, 1);
        GUILayout.Label("Volume dos efeitos sonoros");
        SaveLoad.optionsConf.effectsVolume = GUILayout.HorizontalSlider(SaveLoad.optionsConf.effectsVolume, 0, 1);
        GUILayout.EndScrollView();
        if (GUILayout.Button("Título", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // Options are saved only through this button.
            saveLoad.SaveOptionsConf();
            optionsClicked = false;
        }
        GUILayout.EndVertical();
    }

    void GameModeWindow(int windowID) {
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Campanha", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // Opens the profile list; the mode window stays open and is pushed sideways.
            campaignClicked = true;
        }
        if (GUILayout.Button("Sobrevivência", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // gameMode -1 marks survival with no profile; restartWave 0 reaches scene index 3
            // through InGameGUI's static fields.
            InGameGUI.gameMode = -1;
            InGameGUI.restartWave = 0;
            Application.LoadLevel(3);
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Título", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            startGameClicked = false;
        }
        GUILayout.EndVertical();
    }

    void ProfileSelectWindow(int windowID) {
        GUILayout.BeginVertical();
        // Smaller font for the three buttons in each row, restored after the scroll view. The tiny
        // box height turns the empty Box after each row into a thin separator, about 9.4 pixels on
        // a 1280-high screen.
        GUI.skin.button.fontSize = Mathf.RoundToInt(Screen.width / 23.61f);
        GUI.skin.box.fixedHeight = Screen.height / 136.14f;
        profilesPosition = GUILayout.BeginScrollView(profilesPosition);
        for (int i = 0; i < saveLoad.campaignProfiles.Count; i++) {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button(saveLoad.campaignProfiles[i].name, GUILayout.ExpandHeight(true), GUILayout.Height(Screen.height / 16.29f))) {
                PlayClickSound();
                // The list index becomes gameMode. The highest wave reached is capped at 14 and
                // saved before it becomes restartWave, so a stored 17 is saved as 14 and play
                // restarts at wave 14.
                InGameGUI.gameMode = i;
                if (saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached > 14) {
                    saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached = 14;
                    saveLoad.SaveCampaignProfiles();
                }
                InGameGUI.restartWave = saveLoad.campaignProfiles[InGameGUI.gameMode].biggestWaveReached;
                Application.LoadLevel(1);
            }
            if (GUILayout.Button("Editar perfil", GUILayout.ExpandHeight(true), GUILayout.Height(Screen.height / 16.29f), GUILayout.Width(Screen.width / 4.62f))) {
                PlayClickSound();
                creatingEditingProfile = true;
                // Editing works on a fresh object holding only the name, and gameMode records
                // which profile Ok will rename.
                campaignData = new SaveLoad.CampaignProfiles();
                campaignData.name = saveLoad.campaignProfiles[i].name;
                InGameGUI.gameMode = i;
            }
            if (GUILayout.Button("Deletar perfil", GUILayout.ExpandHeight(true), GUILayout.Height(Screen.height / 16.29f), GUILayout.Width(Screen.width / 4.62f))) {
                PlayClickSound();
                // Opens the confirmation; OnGUI hides this list while the confirmation is shown.
                profileDeleteConfirmation = !profileDeleteConfirmation;
                profileDeletingIndex = i;
            }
            GUILayout.EndHorizontal();
            GUILayout.Box("");
        }
        GUILayout.EndScrollView();
        GUI.skin.button.fontSize = Mathf.RoundToInt(Screen.width / 16.79f);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Criar perfil", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            creatingEditingProfile = true;
            campaignData = new SaveLoad.CampaignProfiles();
            campaignData.name = string.Empty;
            // A gameMode of -1 tells CreateEditProfileWindow to append a new profile rather than
            // rename one.
            InGameGUI.gameMode = -1;
        }
        if (GUILayout.Button("Voltar", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // Clearing campaignClicked slides this list left and lets the mode window ease back to
            // x 0.
            startGameClicked = true;
            campaignClicked = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }

    void CreateEditProfileWindow(int windowID) {
        GUILayout.BeginVertical();
        // TextField caps the name at 10 characters.
        campaignData.name = GUILayout.TextField(campaignData.name, 10);

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Ok", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            // For a new profile the working object itself is added, then located again with
            // IndexOf to receive a default ship configuration.
            if (InGameGUI.gameMode < 0) {
                saveLoad.campaignProfiles.Add(campaignData);
                SaveLoad.ShipConf defaultShipConf = new SaveLoad.ShipConf();
                defaultShipConf.name = "Exorion895";
                saveLoad.campaignProfiles[saveLoad.campaignProfiles.IndexOf(campaignData)].shipConf.Add(defaultShipConf);
            }
            else {
                // Editing copies only the name onto the stored profile; its other fields keep
                // their values.
                saveLoad.campaignProfiles[InGameGUI.gameMode].name = campaignData.name;
            }
            // Profiles are saved here before the dialog closes.
            saveLoad.SaveCampaignProfiles();
            creatingEditingProfile = false;
        }
        else if (GUILayout.Button("Cancelar", GUILayout.Height(Screen.height / 12.65f))) {
            PlayClickSound();
            creatingEditingProfile = false;
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
    }

    void Awake() {
        // SaveLoad must sit on this same GameObject, because every panel and the create, edit and
        // delete paths read it.
        saveLoad = GetComponent<SaveLoad>();
        if (saveLoad == null) {
            Debug.Log("Cannot find 'GUIMain' script");
        }

        mainCamera = GameObject.Find("Main Camera");

        Screen.orientation = ScreenOrientation.Portrait;
        
        // Starts with no profile selected; -1 is also the value that marks survival and
        // new-profile creation.
        InGameGUI.gameMode = -1;
    }
}
