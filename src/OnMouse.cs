/*
 * Gives a button hover feedback: entering plays a sound and aims for 110% size, while leaving or
 * clicking aims back at 100%.
 */
using UnityEngine;

public class OnMouse : MonoBehaviour {

	public AudioClip enterMouseSound;

	private Vector3 startSize;
	private Vector3 enlargeSize;
	private Vector3 nextSize;

	void Awake () {
		startSize = new Vector3(1, 1, 1);
		enlargeSize = new Vector3(1.1f, 1.1f, 1.1f);
		nextSize = startSize;
	}
	
	void Update () {
		// Moving halfway each frame brings the scale to the target quickly without an instant
		// jump.
		transform.localScale = Vector3.Lerp(transform.localScale, nextSize, 0.5f);
	}

	void OnMouseEnter () {
		nextSize = enlargeSize;
		AudioSource.PlayClipAtPoint(enterMouseSound, transform.position);
	}

	void OnMouseDown () {
		nextSize = startSize;
		transform.localScale = startSize;
	}

	void OnMouseExit () {
		nextSize = startSize;
	}
}
