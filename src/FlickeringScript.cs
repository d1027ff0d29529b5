/*
 * Flickers an object: it stays hidden for a random 0 to 2 seconds, then shows for 0 to 0.1
 * seconds, and repeats.
 */
using UnityEngine;

public class FlickeringScript : MonoBehaviour {

	public GameObject _object;

	private float randomTime;
	private float timer;
	private bool active;

	void Awake () {
		randomTime = Random.Range(0f, 10f)/5;
	}
	
	void Update () {
		timer += Time.deltaTime;
		if(timer > randomTime){
			Change();
		}
		_object.SetActive(active);
	}

	void Change () {
		timer = 0;
		if(active){
			active = false;
			randomTime = Random.Range(0f, 10f)/5;
		}else{
			active = true;
			randomTime = Random.value/10;
		}
	}
}
