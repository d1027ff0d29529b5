/*
 * Shows a volume slider from 0.01 to 10, saves it each frame and sets the listener volume to a
 * tenth of it, so 5 gives 0.5.
 */
using UnityEngine;

public class VolumeSlider : MonoBehaviour {
	
	public float xPos = 1.0f;
	public float yPos = 1.0f;
	
	public float volumeState = 10.0f;
	
	void Awake () {
		// A missing key reads as 0 and loads full volume.
		if(PlayerPrefs.GetFloat("VolumeState") == 0){
			volumeState = 10;
		}else{
			volumeState = PlayerPrefs.GetFloat("VolumeState");
		}
	}
	
	void Update () {
		PlayerPrefs.SetFloat("VolumeState", volumeState);
		AudioListener.volume = volumeState/10;
	}
	
	void OnGUI () {
		volumeState = GUI.HorizontalSlider(new Rect(Screen.width / xPos, Screen.height / yPos, Screen.width / 5, Screen.height / 10), volumeState, 0.01f, 10.0f);
	}
}
