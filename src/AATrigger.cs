/*
 * Toggles anti-aliasing from a clickable GUI texture: clicks flip and save the choice as 8 or 0,
 * and each frame applies it as the sample count and shows the matching image.
 */
using UnityEngine;

public class AATrigger : MonoBehaviour {

	public Texture on;
	public Texture off;

	private GUITexture texture;
	private bool trigger;
	
	void Start () {
		texture = GetComponent<GUITexture>();
		int currentAA = PlayerPrefs.GetInt("AAStatus");
		// Any other saved value starts off.
		if(currentAA == 8){
			trigger = true;
		}else{
			trigger = false;
		}
	}

	void Update () {
		if(trigger){
			QualitySettings.antiAliasing = 8;
			transform.localScale = new Vector3(1, 1);
			texture.texture = on;
		}else{
			QualitySettings.antiAliasing = 0;
			transform.localScale = new Vector3(1.25f, 1);
			texture.texture = off;
		}
	}

	void OnMouseDown () {
		if(trigger){
			trigger = false;
			PlayerPrefs.SetInt("AAStatus", 0);
		}else{
			trigger = true;
			PlayerPrefs.SetInt("AAStatus", 8);
		}
	}
}
