/*
 * Toggles the saved Reflections preference (1 on, 0 off) from a clickable GUI texture and swaps
 * the image and width each frame; it applies no setting itself.
 */
using UnityEngine;

public class ReflectionsTrigger : MonoBehaviour {
	
	public Texture on;
	public Texture off;

	private GUITexture texture;
	private bool trigger;

	void Start () {
		texture = GetComponent<GUITexture>();
		if(PlayerPrefs.GetInt("Reflections") == 1){
			trigger = true;
		}else{
			trigger = false;
		}
	}

	void Update () {
		if(trigger){
			texture.texture = on;
			transform.localScale = new Vector3(1, 1);
		}else{
			texture.texture = off;
			// Off is drawn 25% wider.
			transform.localScale = new Vector3(1.25f, 1);
		}
	}

	void OnMouseDown () {
		if(trigger){
			trigger = false;
			PlayerPrefs.SetInt("Reflections", 0);
		}else{
			trigger = true;
			PlayerPrefs.SetInt("Reflections", 1);
		}
	}
}
