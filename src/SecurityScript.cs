using UnityEngine;

/// <summary>
/// The security terminal: E here activates the security systems, which wins the level at full power.
/// </summary>
public class SecurityScript : MonoBehaviour {

	//  Simply class Activate in security script 
	void Activate () {
		GameObject.FindGameObjectWithTag("GameController").SendMessage("ActivateSecurity");
	}
}
