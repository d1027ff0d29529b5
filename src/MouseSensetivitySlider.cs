/*
 * Shows a mouse sensitivity slider from 1 to 10 and saves it every frame; a stored 0, or a missing
 * key, loads as 4.
 */
using UnityEngine;

public class MouseSensetivitySlider : MonoBehaviour {

	public float xPos = 1.0f;
	public float yPos = 1.0f;
	
	public float mousesensetivity = 10.0f;
	
	void Awake () {
		if(PlayerPrefs.GetFloat("MouseSensetivity") == 0){
			mousesensetivity = 4;
		}else{
			mousesensetivity = PlayerPrefs.GetFloat("MouseSensetivity");
		}
	}

	void Update () {
		PlayerPrefs.SetFloat("MouseSensetivity", mousesensetivity);
	}

	void OnGUI () {
		// Dividing by xPos and yPos sets the position; 2 means half the screen.
		mousesensetivity = GUI.HorizontalSlider(new Rect(Screen.width / xPos, Screen.height / yPos, Screen.width / 5, Screen.height / 10), mousesensetivity, 1.0f, 10.0f);
	}
}
