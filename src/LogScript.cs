using UnityEngine;

/// <summary>
/// A log the player can read with E.
/// </summary>
public class LogScript : MonoBehaviour {

	// 1 is the captain's log, 2 the security officer's log
	public int logNumber;

	void Activate () {
		GameObject.FindGameObjectWithTag("GameController").SendMessage("ViewLogs", logNumber);
	}
}
