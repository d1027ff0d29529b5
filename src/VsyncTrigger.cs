/*
 * Toggles vertical sync from a clickable GUI texture: clicks flip and save the choice as 2 or 0,
 * and each frame applies that vSyncCount and shows the matching image.
 */
using UnityEngine;

public class VsyncTrigger : MonoBehaviour {
	
	public Texture on;
	public Texture off;

	private GUITexture texture;
	private bool trigger;
	
	void Start () {
		texture = GetComponent<GUITexture>();
		// Any other saved value starts off.
		if(PlayerPrefs.GetInt("VSyncStatus") == 2){
			trigger = true;
		}else{
			trigger = false;
		}
	}

	void Update () {
		if(trigger){
			QualitySettings.vSyncCount = 2;
			transform.localScale = new Vector3(1, 1);
			texture.texture = on;
		}else{
			QualitySettings.vSyncCount = 0;
			transform.localScale = new Vector3(1.25f, 1);
			texture.texture = off;
		}
	}

	void OnMouseDown () {
		if(trigger){
			trigger = false;
			PlayerPrefs.SetInt("VSyncStatus", 0);
		}else{
			trigger = true;
			PlayerPrefs.SetInt("VSyncStatus", 2);
		}
	}
}
