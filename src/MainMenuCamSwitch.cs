using UnityEngine;

public class MainMenuCamSwitch : MonoBehaviour {


    //  switches between 14 security cams seamlessly while on main menu
    //  offers reset level 
    public bool viewGUI;

    public float xPos = 2;
    public float yPos = 2;
    public float width = 100;
    public float height = 100;
    public GameObject[] cams; // cam 1 - 14


    private int randomCam;
    private float timer;
    private float resetTimer;
    private string statusMessage;
	// Use this for initialization
	void Awake () 
    {
        // The integer range excludes 15, so this picks 1 to 14.
        randomCam = Random.Range(1, 15); //choose from 1 - 14
	}
	
	// Update is called once per frame
	void Update () 
    {
        //Cycle through security Cams every 5 seconds 
		if(timer > 5)
        {
            // The label only appears after the first switch, 5 seconds in.
            viewGUI = true;
            ChangeMenuCam(randomCam);
            timer = 0;
        }
        else
        {
            timer += Time.deltaTime;
        }

        //hold R to reset levels or show player be back to level one
        if(Input.GetKey(KeyCode.R))
        {
            resetTimer += Time.deltaTime;
            statusMessage = "RESETING";
            // R must be held for 3 seconds. After that the reset repeats every frame while R stays
            // held.
            if (resetTimer > 3)
            {
                ResetLevel();
            }
        }
        else
        {
            resetTimer = 0;
            statusMessage = "Hold R to Reset Levels";
        }
	}

    //change security cam manually instead of randomly
    void ChangeMenuCam(int camNumber)
    {
        // SendMessage needs a ChangeCam receiver on this same object.
        gameObject.SendMessage("ChangeCam", camNumber);
        randomCam = Random.Range(1, 15);
    }

    //show the chosen security cam, hide the others
    void ChangeCam(int camNumber)
    {
        for (int i = 0; i < cams.Length; i++)
            cams[i].SetActive(i == camNumber - 1);
    }

    //simple reset, sets the difficulty back to the start. 
    void ResetLevel()
    {
        // 0 is read back as level 1 by the game and the level text.
        PlayerPrefs.SetInt("LevelDifficulty", 0);
        statusMessage = "RESET COMPLETE";
    }

    //simple text to give information for key presses
    void OnGUI()
    {
        if (viewGUI)
            GUI.Label(new Rect(Screen.width / xPos, Screen.height / yPos, width, height), statusMessage);
    }

}
