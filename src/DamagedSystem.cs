using UnityEngine;

/// <summary>
/// A ship system. While damaged it drains power faster than the game controller recharges it.
/// </summary>
public class DamagedSystem : MonoBehaviour {

	public bool damaged;

	private GameControllerScript gc;

	void Awake () {
		gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}

	void FixedUpdate () {
		// Damaged Systems Drain Power: twice the 0.02 recharge, so power falls until the repair.
		if(damaged){
			gc.powerLevel -= 0.04f;
		}
	}
}
