/*
 * Runs a wave-based hazard spawner. Awake applies the saved music volume, and Start links the GUI
 * and player, activates the pooled boundary and starts the SpawnWaves coroutine. Each wave
 * advances the GUI's wave counter and places per-wave planets. It then spawns waveNumber + 7
 * pooled hazards at overlap-free positions, picking each type by a random roll gated by the wave.
 * After wave 14 the boss is prepared. At wave 15 a single boss is spawned and stopInWave freezes
 * the counter, while Update fades the music and loads scene 2 once the golem intro clip passes
 * 17.997 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMechanics : MonoBehaviour
{
    public GameObject[] hazard;									//All enemies with their bullets, meteors and other obstacles
    public Vector3 spawnValues; 
    public int hazardCount;										//How many object spawn per wave
    public float startSpawnWait;								//The first time delay between enemy spawn increase with the difficulty
    private float spawnWait;
    public float waveWait;										//Time counter before spawn new wave
    private GameObject boundary;
    /// <summary>
    /// Position at which the pooled boundary is activated in Start.
    /// </summary>
    private Vector3 boundaryOrigin = new Vector3(0, 0, 46);
    private InGameGUI inGameGUI;
    private PlayerController playerController;
    private bool stopInWave;									//Used to stop the wave on boss battles
    /// <summary>
    /// Index 0 tracks the hazard[7] planet from wave 3 and index 1 the hazard[8] planet from wave
    /// 13. Once an entry is true, its planet is never checked again.
    /// </summary>
    private bool[] planetsExists = {false, false};				//Used to prevent undraw planets and avoid using Find function, used to optimization
    private bool isFadingOut;									//Global bool to know if musicSource is fading out
    private SaveLoad saveLoad;
    public AudioSource musicSource;
    public AudioSource golemIntroMusic;
    public AudioSource golemIntroMusicPart2;

    void Awake()
    {
        // Objects named Main Camera, MusicIntro and MusicIntroPart2 must exist with an
        // AudioSource, because each lookup is dereferenced without a null check.
        GameObject aux = GameObject.Find("Main Camera");
        aux.audio.volume = SaveLoad.optionsConf.musicVolume;

        aux = GameObject.Find("MusicIntro");
        aux.audio.volume = SaveLoad.optionsConf.musicVolume;

        aux = GameObject.Find("MusicIntroPart2");
        aux.audio.volume = SaveLoad.optionsConf.musicVolume;

        saveLoad = GetComponent<SaveLoad>();
    }

	// Use this for initialization
	void Start () {

        // A missing GUI object or component is only logged, yet SpawnWaves reads inGameGUI
        // directly from its first line.
        GameObject inGameGUIObject = GameObject.FindWithTag("GameMechanics");
        if (inGameGUIObject != null) 
		{
			inGameGUI = inGameGUIObject.GetComponent<InGameGUI>();
		}
        if (inGameGUI == null)
		{
			Debug.Log ("Cannot find 'GameMechanics' script");
		}
        GameObject playerControllerObject = GameObject.FindWithTag("Player");
        if (playerControllerObject != null) 
        {
            playerController = playerControllerObject.GetComponent<PlayerController>();
        }
        if (playerController == null)
        {
            Debug.Log ("Cannot find 'Player' script");
        }

        boundary = Resources.Load("Prefabs/Boundary") as GameObject;

        // EnemyController loads this same boundary prefab to get its clamp width.
        ObjectPool.instance.GetObjectForType(boundary, boundaryOrigin, Quaternion.identity, true).SetActive(true);

        spawnWait = startSpawnWait;
        StartCoroutine(SpawnWaves());
	}

    void Update()
    {
        // Lerping toward 0 at rate deltaTime × 0.75 shrinks the volume geometrically and never
        // reaches exactly 0. At 60 fps, each frame keeps about 98.75% of the volume.
        if (isFadingOut)
            musicSource.volume = Mathf.Lerp(musicSource.volume, 0, Time.deltaTime * 0.75f);
        // Checked every frame. The threshold sits just under the 17.998-second delay used to
        // schedule the intro's second part in SpawnWaves.
        if (golemIntroMusic.time >= 17.997)
            Application.LoadLevel(2);
    }

    /// <summary>
    /// Starts the music fade, stops the player's fire, sets isPlayerBloqued and raises the boss
    /// warning, which the next loop pass of SpawnWaves clears again.
    /// </summary>
    void PrepareToBossWave()
    {
        isFadingOut = true;
        playerController.StopFire();
        playerController.isPlayerBloqued = true;
        inGameGUI.bossWarning = true;
    }

    // Descripción: Comprueba que el objeto correspondiente no ha salido del plano, de ser el caso lo genera
    // (Con la misma cadencia que de las oleadas)
    bool LoadPerWaveObject(GameObject hazard, int minWave, Vector3 iniPos, float endZ)
    {
        Vector3 spawnPosition = iniPos;
        // Moves the start z down 23 units per wave from minWave on. For planet 0 (z 173, minWave
        // 3), wave 3 gives 150, wave 13 gives -80 and wave 14 gives -103, which is past endZ -100.
        spawnPosition.z -= (inGameGUI.waveNumber - minWave + 1) * 23;

        //Create planet if player made the conditions
        if (inGameGUI.waveNumber >= minWave && spawnPosition.z > endZ)
        {
            GameObject hazardObject = ObjectPool.instance.GetObjectForType(hazard, spawnPosition, Quaternion.identity, false);
            hazardObject.SetActive(true);
            return true;
        }
        // Returning true, whether after spawning or because the position is already past endZ,
        // ends all future attempts. Before minWave the shift is zero or negative, so z stays above
        // endZ and false keeps the planet pending.
        if (spawnPosition.z < endZ)
            return true;
        return false;
    }

    void LoadAllPerWaveObjects()
    {
        //Create planet if player made the conditions
        if (planetsExists[0] == false)
            planetsExists[0] = LoadPerWaveObject(hazard[7], 3, new Vector3(-36.416f, -74.264f, 173), -100);
        if (planetsExists[1] == false)
            planetsExists[1] = LoadPerWaveObject(hazard[8], 13, new Vector3(48.577f, -74.264f, 183), -100);
    }

    IEnumerator SpawnWaves()
    {
        // Called once before the first wave delay, so planets already due for the current wave
        // number are placed before any wave runs.
        LoadAllPerWaveObjects();

        // Covers a start at wave 14: the boss preparation then runs before the first waveWait
        // instead of after a normal wave.
        if (inGameGUI.waveNumber + 1 == 15)
        {
            yield return new WaitForSeconds(8);
            PrepareToBossWave();
        }

        yield return new WaitForSeconds(waveWait);
		while (!inGameGUI.gameOver) 
        {
            inGameGUI.bossWarning = false;

            // Once the boss has spawned, the counter stays at 15, so later passes take the boss
            // branch but spawn nothing more.
            if (!stopInWave)
                inGameGUI.UpdateWave();

            LoadAllPerWaveObjects();

            //Normal enemy spawn
            hazardCount = inGameGUI.waveNumber - 1 + 8;

            Quaternion spawnRotation = Quaternion.identity;
            Vector3 spawnPosition;
            GameObject hazardObject;

            if (inGameGUI.waveNumber == 15)
            {
                if (!stopInWave)
                {
                    // The boss hazard[6] faces back (180° about y) at x 0, 30 units nearer on z.
                    // The intro's second part is scheduled on the audio DSP clock 17.998 seconds
                    // ahead.
                    spawnRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    spawnPosition = new Vector3(0, spawnValues.y, spawnValues.z - 30);
                    hazardObject = ObjectPool.instance.GetObjectForType(hazard[6], spawnPosition, spawnRotation, false);
                    hazardObject.SetActive(true);
                    stopInWave = true;
                    golemIntroMusic.enabled = true;
                    golemIntroMusicPart2.enabled = true;
                    golemIntroMusicPart2.PlayScheduled(AudioSettings.dspTime + 17.998);
                }
            }
            else
            {
                for (int i = 0; i < hazardCount; i++)
                {
                    //Random Chance to spawn diferent enemy
                    float hazardChance = UnityEngine.Random.Range(0.0f, 100.0f);

                    spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x),
                                            spawnValues.y,
                                            spawnValues.z);

                    //Parche para evitar aparición aleatoria de minas en asteroides
                    //Patch to avoid mines spawning on top of asteroids
                    List<Collider> spawnPointCheck;
                    // The clearance radius is the CapsuleCollider radius of hazard[1] when that
                    // type will be chosen, and of hazard[0] for every other type, so both prefabs
                    // need a CapsuleCollider.
                    if (inGameGUI.waveNumber >= 5 && hazardChance > 60.0f && hazardChance <= 75.0f)
                        spawnPointCheck = new List<Collider>(Physics.OverlapSphere(spawnPosition, ((hazard[1].transform.collider as CapsuleCollider).radius)));
                    else
                        spawnPointCheck = new List<Collider>(Physics.OverlapSphere(spawnPosition, ((hazard[0].transform.collider as CapsuleCollider).radius)));
                    // Boundary and NoGravity hits do not count as blocking. j-- revisits the index
                    // after RemoveAt shifts the next element into it.
                    for (int j = 0; j < spawnPointCheck.Count; j++)
                    {
                        if (spawnPointCheck[j].gameObject.tag == "Boundary" || spawnPointCheck[j].gameObject.tag == "NoGravity")
                            spawnPointCheck.RemoveAt(j--);
                    }
                    // Only x is re-rolled until the sphere is clear, yielding one frame per
                    // attempt, so a crowded spawn line delays the wave instead of stalling a
                    // frame.
                    while (spawnPointCheck.Count > 0)
                    {
                        spawnPosition.x = Random.Range(-spawnValues.x, spawnValues.x);
                        if (inGameGUI.waveNumber >= 5 && hazardChance > 60.0f && hazardChance <= 75.0f)
                            spawnPointCheck = new List<Collider>(Physics.OverlapSphere(spawnPosition, ((hazard[1].transform.collider as CapsuleCollider).radius)));
                        else
                            spawnPointCheck = new List<Collider>(Physics.OverlapSphere(spawnPosition, ((hazard[0].transform.collider as CapsuleCollider).radius)));
                        for (int j = 0; j < spawnPointCheck.Count; j++)
                        {
                            if (spawnPointCheck[j].gameObject.tag == "Boundary" || spawnPointCheck[j].gameObject.tag == "NoGravity")
                                spawnPointCheck.RemoveAt(j--);
                        }
                        yield return null;
                    }

                    hazardObject = null;
                    if (inGameGUI.waveNumber >= 5 && hazardChance > 60.0f && hazardChance <= 75.0f)
                    {
                        // hazard[1] is placed 10 units further on z, and hazard[4] and hazard[5]
                        // 20 units, after the clearance check was made at the unshifted position.
                        spawnPosition.z += 10;
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[1], spawnPosition, spawnRotation, false);
                    }
                    else if (inGameGUI.waveNumber >= 10 && hazardChance > 75.0f && hazardChance <= 85.0f)
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[2], spawnPosition, spawnRotation, false);
                    else if (inGameGUI.waveNumber >= 15 && hazardChance > 85.0f && hazardChance <= 90.0f)
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[3], spawnPosition, spawnRotation, false);
                    else if (inGameGUI.waveNumber >= 20 && hazardChance > 90.0f && hazardChance <= 95.0f)
                    {
                        spawnPosition.z += 20;
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[4], spawnPosition, spawnRotation, false);
                    }
                    else if (inGameGUI.waveNumber >= 25 && hazardChance > 95.0f)
                    {
                        spawnPosition.z += 20;
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[5], spawnPosition, spawnRotation, false);
                    }
                    else
                        hazardObject = ObjectPool.instance.GetObjectForType(hazard[0], spawnPosition, spawnRotation, false);

                    // Lowers the pooled hazard's Mover speed by 0.05 per wave after the first, for
                    // example by 0.5 at wave 11.
                    hazardObject.GetComponent<Mover>().speed -= (0.05f * (inGameGUI.waveNumber - 1));
                    hazardObject.SetActive(true);

                    //Calculate an index using the wave to determine spawn time.
                    float waveIndex = Mathf.Floor(inGameGUI.waveNumber / 2);

                    //hazardChance * waveIndex to increase difficulty of the game, On first waves the delay will be constant.
                    if (UnityEngine.Random.Range(0.0f, 100.0f) * waveIndex < 40.0f)
                        yield return new WaitForSeconds(spawnWait);
                    else
                        yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, Mathf.Clamp(spawnWait - ((waveIndex - 1)/30), 0.16f, 2.0f)));
                }
                // After wave 14 finishes spawning, waits 8 seconds and prepares the boss. The next
                // loop pass then raises the counter to 15.
                if (inGameGUI.waveNumber + 1 == 15)
                {
                    yield return new WaitForSeconds(8);
                    PrepareToBossWave();
                }

                // The biggest-wave record is updated only while the static gameMode is
                // non-negative and the game is not over.
                if (InGameGUI.gameMode >= 0 && !inGameGUI.gameOver)
                    inGameGUI.UpdateBiggestWaveReached();
            }
            yield return new WaitForSeconds(waveWait);
        }
	}
}
