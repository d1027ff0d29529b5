/*
 * On click, fades in a black GUI texture and, after 1.5 seconds, loads the named level, or quits
 * if this is a quit button.
 */
using UnityEngine;

public class OnMouseDownLoadLevel : MonoBehaviour {

	//Which level loads
	public string levelToLoad;
	public bool isQuitButton;
	public GUITexture texture;
	public bool isStartButton;

	private Color fade;
	private float timer;
	private bool startTimer;

	void Start () {
		fade = Color.black;
		fade.a = 0;
		texture.color = fade;
	}

	void Update () {
		if(startTimer){
			fade.a = Mathf.Lerp(fade.a, 1.0f, 0.05f);
			timer += Time.deltaTime;
			texture.color = fade;
			if(timer>1.5f){
				if(!isQuitButton){
					Application.LoadLevel(levelToLoad);
				}else{
					Application.Quit();
				}
			}
			// While fading, a start button also hides the GUI on the tagged GameController's
			// MainMenuCamSwitch each frame.
			if(isStartButton){
				GameObject.FindGameObjectWithTag("GameController")
				.GetComponent<MainMenuCamSwitch>().viewGUI = false;
			}
		}
	}

	void OnMouseDown () {
		startTimer = true;
	}
}
