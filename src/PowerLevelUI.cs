/*
 * Shows the power level read from GameControllerScript as four bars, a blinking plus or minus sign
 * and a status text. In each 0.2 second cycle of fixed time it takes a first sample while the
 * timer is between 0.1 and 0.15 seconds and a second after 0.15 seconds. At the end of the cycle
 * it compares the two samples to pick a falling, steady or rising state and turns their difference
 * into the message. The sign blinks every half second.
 */
using UnityEngine;

public class PowerLevelUI : MonoBehaviour {

	public GameObject bar1;
	public GameObject bar2;
	public GameObject bar3;
	public GameObject bar4;

	public GameObject plus;
	public GameObject minus;
	
	private GameControllerScript gcs;
	private float powerLevel;
	private float lastPowerLevel;
	private float timer;
	private float blinkTimer;
	private bool active;
	private int recharginState;
	private int levelDifficulty;
	private float changedAmount;
	private bool viewGUI;

	//GUI
	private GUIStyle myStyle;
	private string statusMessage;

	void Awake () {
		gcs = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		myStyle = gcs.myGuiStyle;
		levelDifficulty = PlayerPrefs.GetInt("LevelDifficulty");
	}

	void FixedUpdate () {
		viewGUI = gcs.viewGUI;
		// Bars appear above 5, 25, 50 and 99, so a level of 60 lights three.
		bar1.SetActive(powerLevel>5);
		bar2.SetActive(powerLevel>25);
		bar3.SetActive(powerLevel>50);	
		bar4.SetActive(powerLevel>99);

		if(powerLevel > 99){
			statusMessage = "Full Power";
		}else if(levelDifficulty < 6){
			// Below difficulty 6 the change is scaled by 1000, rounded up and divided by 10: a
			// change of 0.0123 gives 13 and shows +1.3.
			float temp = Mathf.CeilToInt(1000 * changedAmount);
			if(changedAmount > 0){
				statusMessage = "Recharging +" + temp/10;
			}else{
				statusMessage = "Draining " + temp/10;
			}
			if(temp == 0){
				statusMessage = "Recharging - None";
			}
		}else{
			// From difficulty 6 on, the change is not rounded, so 0.0123 shows +1.23.
			float temp = 1000 * changedAmount;
			if(changedAmount > 0){
				statusMessage = "Recharging +" + temp/10;
			}else{
				statusMessage = "Draining " + temp/10;
			}
			if(temp == 0){
				statusMessage = "Recharging - None";
			}
		}

		if(timer > 0.2){
			CheckPower();
			timer = 0;
		}else{
			timer += Time.fixedDeltaTime;
			if(timer > 0.1 && timer <0.15){
				SetFirstLevel();
			}
			if(timer > 0.15){
				SetLastLevel();
			}
		}
		if(recharginState == 1){
			minus.SetActive(false);
			plus.SetActive(false);
		}else if(recharginState == 0){
			minus.SetActive(active);
			plus.SetActive(false);
		}else if(recharginState == 2){
			minus.SetActive(false);
			plus.SetActive(active);
		}

		if(blinkTimer > 0.5){
			blinkTimer = 0;
			ChangeActive();
		}else{
			blinkTimer += Time.deltaTime;
		}
	}

	void SetFirstLevel () {
		powerLevel = gcs.powerLevel;	
	}

	void SetLastLevel () {
		lastPowerLevel = gcs.powerLevel;
	}

	void CheckPower () {
		if(lastPowerLevel < powerLevel){
			recharginState = 0;
		}
		if(lastPowerLevel > powerLevel){
			recharginState = 2;
		}
		if(lastPowerLevel == powerLevel){
			recharginState = 1;
		}
		ViewChangeAmount();
	}

	void ViewChangeAmount () {
		// A positive value means the later sample is higher, so power rose during the window.
		changedAmount = lastPowerLevel-powerLevel;
	}

	void ChangeActive () {
		if(active){
			active = false;
		}else{
			active = true;
		}
	}

	void OnGUI () {
		if(viewGUI){
			GUI.Label(new Rect(10, Screen.height/10, 100, 25), statusMessage, myStyle);
		}
	}
}
