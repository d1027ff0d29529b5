using UnityEngine;

/// <summary>
/// A locker: hides the player (the player object is inactive while hiding) and shows the view from
/// inside; E again leaves it.
/// </summary>
public class LockerScript : MonoBehaviour {

	public GameObject lockerCam;

	private GameObject player;
	private float timer;

	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () {
		timer += Time.deltaTime;
		// The same 0.5 s guard as the logs, so the press that hid the player does not bring it back.
		if(!player.activeSelf && timer > 0.5f && Input.GetKeyDown(KeyCode.E)){
			player.SetActive(true);
			lockerCam.SetActive(false);
		}
	}

	void HidePlayer () {
		player.SetActive(false);
		lockerCam.SetActive(true);
		timer = 0;
	}
}
