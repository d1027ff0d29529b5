/*
 * Fades out a black GUI texture: it stays opaque for one second, then alpha drops by elapsed
 * seconds until the object is destroyed at three seconds.
 */
using UnityEngine;

public class FadeAwayScript : MonoBehaviour {

	private GUITexture texture;
	private Color colorFadeB;
	private float timer;

	void Start () {
		texture = GetComponent<GUITexture>();
		colorFadeB = Color.black;
	}

	void Update () {
		timer += Time.deltaTime;
		if(timer > 1){
			colorFadeB.a -= Time.deltaTime;
		}
		if(timer > 3){
			Destroy(this.gameObject);
		}
		texture.color = colorFadeB;
	}
}
