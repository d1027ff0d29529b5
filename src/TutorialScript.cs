/*
 * Runs a tutorial through three prompts: Tab moves to the repair hint, E while looking at a System
 * object within 1.5 units moves to the locker hint, and the object is destroyed once the player
 * becomes inactive.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public Transform cam;

	private int state;
	private string statusMessage;
	private GameObject player;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		int levelDifficulty = PlayerPrefs.GetInt("LevelDifficulty");
		// Only difficulty 0, which is also the value when the key is unset, keeps the tutorial.
		if(levelDifficulty!=0){
			Destroy(this.gameObject);
		}
		statusMessage = "Press TAB to access secutiy cameras" + "\n" + "- View Enemy Positions";
		state = 1;
	}

	void Update () {
		Ray ray = new Ray(cam.position, cam.forward);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1.5f)){
			if(hit.collider.gameObject.CompareTag("System")){
				// The state check keeps an E press before the Tab step from skipping ahead.
				if(Input.GetKeyDown(KeyCode.E) && state == 2){
					state = 3;
				}
			}
		}
		if(state == 1 && Input.GetKeyDown(KeyCode.Tab)){
			state = 2;
			statusMessage = "Hold E to repiar systems" + "\n" + "- Damaged Systems Drain Power";
		}
		if(state == 3){
			statusMessage = "Press E to hide in locker" + "\n" + "- Enemies can't see you in lockers";
			if(!player.activeSelf){
				Destroy(this.gameObject);
			}
		}
	}

	void OnGUI () {
		if(GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>().viewGUI){
			GUI.Box(new Rect(Screen.width/2.5f, 0, 240, 40), statusMessage);
		}
	}
}
