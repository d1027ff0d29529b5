/*
 * Runs one level. Ship power climbs each fixed step until it passes 99.8. Then the lights come on,
 * the security objective is shown, and power keeps faltering back to 90. Awake reads the stored
 * difficulty, enables extra enemies and damages one random system. FixedUpdate handles power, the
 * security camera view, logs, game over and the move to the next level. PreWin sets the preWin
 * flag and LateUpdate clears it, so ActivateSecurity only wins inside that window.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour {


	public GameObject playerMesh;
	public GameObject playerFlashlight;

    public GameObject enemy1, enemy2, enemy3;
    public GameObject levelCompleteFader;

	public bool viewingSecurityCams;
	public GameObject lights;
    public GameObject flickeringLights;
    /// <summary>
    /// Current power, from 0 to 100. Rising above 99.8 starts the pre-win state.
    /// </summary>
    public float powerLevel;
    [HideInInspector]
    public static float powerLevelStatic;
	public GameObject securityCams;
	public GameObject securityCamUi;
    public int levelDifficulty;

	public Texture blackTexture;


    public GameObject securityFindHelper;

    public GUIStyle myGuiStyle;
    [Header("Audio")]
    public AudioSource chasingPlayer;
    public AudioClip failPowerSound;
    public AudioClip gameOverSound;
    public AudioClip winSound;
    [Header("Logs")]
    public GameObject logUI;
    public GameObject blinker;
    public Texture captainsLog, securityOfficersLog;
    private GameObject mainCam;
    private GameObject player;
	private UnityStandardAssets.Characters.FirstPerson.FirstPersonController cc;
    private PlayerMainScipt pm;
    private MeshRenderer mesh;

    //  Timers. Too many timers. 
    //  VAriables 
    private float powerLevelRecharging;
    private float winTimer, gameOverTimer, endLevelTimer, chaseVolume;
    private float navMeshTimer, logTimer, blinkerTimer;

    //  Booleans 
	[HideInInspector]
    public bool viewLogs;
	private bool viewBlinker;

    private bool preWin;
    [HideInInspector]
	public bool win;
    private bool nextLevel;
	[HideInInspector]
	public bool viewGUI;
	[HideInInspector]
	public int powerStatus;
    // Strings 
    private string statusMessage;





    void Awake()
	{
		securityCams.SetActive(false);
		mainCam = Camera.main.gameObject;
        player = GameObject.FindGameObjectWithTag ("Player");
		cc = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        mesh = player.GetComponent<MeshRenderer>();
        pm = player.GetComponent<PlayerMainScipt>();
        powerLevel = 30;
        levelDifficulty = PlayerPrefs.GetInt("LevelDifficulty");

        // A stored 0 (never set, or reset from the main menu) is treated as level 1.
        if (levelDifficulty == 0)
            levelDifficulty = 1;


        winTimer = 0;
        viewGUI = true;

        // Both extra enemies start disabled. The int difficulty is compared with 1.5 and 3.5, so
        // enemy2 appears from level 2 and enemy3 from level 4.
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        //spawn enemies according to diffiulty

        if (levelDifficulty > 1.5f)
            enemy2.SetActive(true);

        if (levelDifficulty > 3.5f)
            enemy3.SetActive(true);


        chasingPlayer.volume = 0;
        DamageRandomSystem();
        // Starting above the 2 second threshold makes the first security helper spawn on the first
        // full-power step.
        navMeshTimer = 11;
	}



	/// <summary>
	/// Power rises by 0.02 per fixed step up to level 5. Beyond that the step shrinks: level 6
	/// gives 0.02/2 = 0.01 and level 8 gives 0.02/4 = 0.005, so full power takes longer to reach.
	/// </summary>
	void FixedUpdate()
	{
        //  Increase difficulty by increasing how quickly power levels drop. this will make 
        //  players work faster at shutting down systems 
        if (levelDifficulty > 5)
            powerLevelRecharging = 0.02f / (levelDifficulty - 4);
        else
            powerLevelRecharging = 0.02f;


        powerLevelStatic = powerLevel;    

        //  Power is 100% all systems are shutdown 
        if (powerLevel > 99.8f) { 
            //  for rendering purposes to avoid falling through the world once max it reached. intermitent issue 
            powerLevel = 100;
            // powerStatus is 1 at full power and 0 below it.
            powerStatus = 1;
            
            PreWin();
            lights.SetActive(true); //  Turn on all lights 
		
			statusMessage = "ACTIVATE SECURITY SYSTEMS";
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so a security helper is
            // spawned at the player about every 2 seconds of full power.
            if (navMeshTimer > 2.0f)
            {
                navMeshTimer = 0;
                Instantiate(securityFindHelper, player.transform.position, Quaternion.identity);
            }
            else
                navMeshTimer += Time.deltaTime;

            //  Give Ambience lighting from the lights. soft shadows
            DynamicGI.indirectScale = Mathf.Lerp(DynamicGI.indirectScale,3.0f,0.05f);

        }
        else
        {
            powerStatus = 0;
            DynamicGI.indirectScale = 0.05f;
            powerLevel += powerLevelRecharging;
            RenderSettings.reflectionIntensity = 0;
            lights.SetActive(false); // turn off lights 
			statusMessage = "RESTORE SHIP POWER";
		}

        if (powerLevel < 0)
            powerLevel = 0;

       
        //  PLayer inputs 
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape only returns to the menu when no log and no camera view is open. This check
			// runs before the log block below clears viewLogs, so the Escape press that closes a
			// log does not also leave the level.
			if(!viewLogs && !viewingSecurityCams)
				Application.LoadLevel("main_menu");
		}



		// All view state is reapplied every step from viewingSecurityCams. The player camera,
		// controller and flashlight swap with the security cameras, the player mesh and the
		// cursor.
		playerFlashlight.SetActive(!viewingSecurityCams);
		playerMesh.SetActive(viewingSecurityCams);
        securityCams.SetActive(viewingSecurityCams);
        securityCamUi.SetActive(viewingSecurityCams);
		
		mainCam.SetActive(!viewingSecurityCams);
		cc.enabled = !viewingSecurityCams;
        mesh.enabled = viewingSecurityCams;
        Cursor.visible = viewingSecurityCams;


        //  PLayer GameOver check 
        if (pm.health < 1)
            GameOver();
        
        //  PLayer Win 
        if (win)
        {
            enemy1.SetActive(false);
            enemy2.SetActive(false);
            enemy3.SetActive(false);      
            // Stores the next level so the reload below starts at a higher difficulty. Clearing
            // win makes this block run only once.
            PlayerPrefs.SetInt("LevelDifficulty", levelDifficulty + 1);
            win = false;
            nextLevel = true;
            viewGUI = false;

        }

        if(nextLevel)
        {
            ChasingPlayer(0);
            endLevelTimer += Time.deltaTime;
            // About 10 seconds after the win, the current scene reloads with the new stored
            // difficulty.
            if (endLevelTimer > 10)
                Application.LoadLevel(Application.loadedLevelName);
        }

        logTimer += Time.deltaTime;
		logUI.SetActive(viewLogs);
        // logTimer must pass 0.5 seconds after a log opens before Escape, E or Tab can close it,
        // so a press right after opening does not close it at once.
        if (viewLogs && logTimer > 0.5f)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Tab))
            {
                viewLogs = false;
                logTimer = 0;
                viewBlinker = false;
            }
        }

        if (viewBlinker)
        {
            // While viewBlinker is set by the second log, the blinker toggles every 0.5 seconds;
            // otherwise it stays hidden.
            blinkerTimer += Time.fixedDeltaTime;
            if (blinkerTimer > 0.5f)
            {
                if (blinker.activeSelf)
                    blinker.SetActive(false);
                else
                    blinker.SetActive(true);

                blinkerTimer = 0;
            }
        }
        else
        {
            blinker.SetActive(false);
        }
            
        

    }

    void Update()
    {
        // Tab also closes an open log in FixedUpdate, so one press can do both.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            ToggleCam();
        }
    }




    //  PLayer wins status (toggles on when security system lights on)
    void PreWin()
    {
        //  Set random times for power falters 
        winTimer += Time.deltaTime;

        // The threshold uses integer division: level 1 falters after 100 seconds at full power,
        // level 3 after 33 and level 7 after 14. Power then drops to 90 and must climb back above
        // 99.8.
        if(winTimer > (100/levelDifficulty))
        {
            powerLevel = 90;
            AudioSource.PlayClipAtPoint(failPowerSound, player.transform.position, 1.0f);
            winTimer = 0;
        }
        // LateUpdate clears this again, so preWin only lasts until the end of the current frame.
        preWin = true;
    }
        
    /// <summary>
    /// Succeeds only if PreWin ran earlier in the same frame. Otherwise it plays the fail sound at
    /// 0.7 volume.
    /// </summary>
    void ActivateSecurity()
    {
        //  Player Win state 
        if (preWin)
        {
            win = true;
            AudioSource.PlayClipAtPoint(winSound, player.transform.position);
            Instantiate(levelCompleteFader, Vector3.zero, Quaternion.identity);
            preWin = false;
        }
        else
            AudioSource.PlayClipAtPoint(failPowerSound, player.transform.position, 0.7f);
    }

    //  GameOver

    void GameOver()
    {
        // Called every step while health is below 1. Each call lowers the listener volume by the
        // step time, so sound fades out over about a second.
        gameOverTimer += Time.deltaTime;
        AudioListener.volume -= Time.deltaTime;
        viewGUI = false;
        // The sound and the black overlay only come during the first 0.1 seconds. The null check
        // stops the overlay component from being added twice.
        if (gameOverTimer < 0.1f)
        {
            AudioSource.PlayClipAtPoint(gameOverSound, player.transform.position);
            if (GetComponent<GUITexture>() == null)
            {
                GUITexture gt = gameObject.AddComponent<GUITexture>();
                gt.texture = blackTexture;
                gt.color = Color.black;
            }
        }
        if (gameOverTimer > 3)
            Application.LoadLevel("game_over");

    }


	void ChasingPlayer(float volume)
	{
        // Each call moves the volume 20% of the remaining way to the target. From 1 toward 0 it
        // goes 0.8, 0.64, 0.512.
        chasingPlayer.volume = Mathf.Lerp(chasingPlayer.volume,volume,0.2f);

	}

    void OnGUI()
    {
        if (viewGUI)
        GUI.Label(new Rect(10, (Screen.height/10) + 10, 300, 25), statusMessage, myGuiStyle);
    }

    //  Maybe this should be in a seperate script /Logcontroller 
    void ViewLogs(int logNumber)
    {
        // The 0.5 second guard stops a log reopening right after it closes. Log 1 shows the
        // captain's log; log 2 shows the security officer's log and starts the blinker.
        if (logTimer > 0.5f)
        {
            viewLogs = true;
            logTimer = 0;
            if (logNumber == 1)
            {
                logUI.GetComponent<GUITexture>().texture = captainsLog;

            }
            if (logNumber == 2)
            {
                logUI.GetComponent<GUITexture>().texture = securityOfficersLog;
                viewBlinker = true;
            }
        }
    }

    // change cam changes view from player view to Camera view of Environment
    void ToggleCam()
    {
        if (viewingSecurityCams)
        {
            viewingSecurityCams = false;

        }
        else
        {
            viewingSecurityCams = true;

          
        }

    }

    void DamageRandomSystem()
    {
      
        // Random.Range with ints excludes its maximum, so one of "system 1" to "system 13" is
        // marked damaged. That object must exist under that exact name.
        string systemName = "system " + Random.Range(1, 14).ToString();
        GameObject system = GameObject.Find(systemName);
        system.GetComponent<DamagedSystem>().damaged = true;
    }

	void LateUpdate()
	{
        // Ends the preWin window each frame.
        preWin = false;
        
	}
}
