using UnityEngine;

public class PlayerCamScript : MonoBehaviour {
    //  These are the raycasts for the player camera. 
    //  the player has the ability to view the GUI while for certain in game objects

    private PlayerMainScipt pm;
    private GameControllerScript gc;
    private GUIStyle myStyle;
    private AudioSource audioS;

    public Transform repairProgressBackground;
    public Transform repairProgressBar;
    
    public AudioClip repairComplete;
    public AudioClip enemySighted;

	private string statusMessage;
	private bool gameViewGUI;
    private bool viewGUI;

	private bool sightedTrigger;
	private float sightTimer;

    public bool playerHiding;
    private float repairProgress;



    void Awake()
    {
        pm = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMainScipt>();
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent < GameControllerScript>();
        audioS = GetComponent<AudioSource>();

        audioS.mute = true;
        myStyle = gc.myGuiStyle;

    }

    void FixedUpdate()
    {
        // Interactions only reach objects within 1.5 units straight ahead of the camera.
        Ray ray = new Ray(transform.position, transform.forward);
        
        pm.hiding = playerHiding;
        gameViewGUI = gc.viewGUI; // can the player see the messages on the GUI

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1.5f))
        {
            

            if (hit.collider.gameObject.CompareTag("System"))
            {
                // Player has the ability to fix systems by holding E and pressing in the corresponding damaged sytem 
                viewGUI = true; //  View GUI directions to player 

                bool damaged = hit.collider.gameObject.GetComponent<DamagedSystem>().damaged;
                if(damaged)
                {
                    statusMessage = "DAMAGED(E)";
                    // Enable audioSource and start repair
                    if(Input.GetKey(KeyCode.E))
                    {
                        audioS.mute = false;
                        // At 0.5 per fixed step, a repair passes 99 after 199 steps, about 4 s at
                        // the default 0.02 s step.
                        repairProgress += 0.5f;
                        if (repairProgress > 99)
                        {
                            hit.collider.gameObject.GetComponent<DamagedSystem>().damaged = false;
                            AudioSource.PlayClipAtPoint(repairComplete, transform.position, 0.5f);
                        }
                    }
                }
                else
                {
                    statusMessage = "FIXED"; // better encouragemnet to the player when their action pays off
                    audioS.mute = true;
                    // Looking away or at a fixed system resets progress, so a repair must be done
                    // in one hold.
                    repairProgress = 0;
                }
                
            }


            else if (hit.collider.CompareTag("Locker"))
            {
                // Player hide in locker, only works if the player has yet come in contact within enemys line of sight 
                audioS.mute = true;
                repairProgress = 0;
                viewGUI = true;
                if (!pm.seenByEnemy)
                {
                    statusMessage = "HIDE(E)";
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        // The locker object has to handle HidePlayer.
                        hit.collider.gameObject.SendMessage("HidePlayer");
                    }
                }
                else
                {
                    statusMessage = "In Ememy Sight";
                }
            }
            else if (hit.collider.gameObject.CompareTag("Security"))
            {
                //  Simply class Activate in security script 

                statusMessage = "ACTIVATE(E)";
                viewGUI = true;
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Security and log objects each handle Activate themselves.
                    hit.collider.gameObject.SendMessage("Activate");
                }
            }
            else if (hit.collider.gameObject.CompareTag("Log"))
            {
                //  Simple display logs 

                statusMessage = "READ(E)";
                viewGUI = true;
                if (Input.GetKeyDown(KeyCode.E))
                {
                    hit.collider.gameObject.SendMessage("Activate");
                }

            }
            else
            {
                audioS.mute = true;
                repairProgress = 0;
                viewGUI = false;

            }
        }
        else
        {
            audioS.mute = true;
            repairProgress = 0;
            viewGUI = false;
        }


		//enemy sighted cool down
		if (sightedTrigger && sightTimer > 10)
		{
			sightedTrigger = false;
		}
		else
		{
			sightTimer += Time.deltaTime;
		}

		// The bar is hidden while no repair is in progress.
		repairProgressBackground.gameObject.SetActive(repairProgress > 0.1);
		// Progress 0 to 100 maps to an x scale of 0 to 1.
		repairProgressBar.localScale = new Vector3(repairProgress / 100, 1, 1);
       

        

    }


    //  Draw GUI on screen simple in editor attributes
    void OnGUI()
    {
        if(gameViewGUI && viewGUI)
        GUI.Label(new Rect(10, (Screen.height / 10) + 20 , 300, 25), statusMessage, myStyle);

    }
}
