using UnityEngine;

/// <summary>
/// Hides menu1 and shows menu2 when clicked.
/// </summary>
public class OnMouseDownChangeMenu : MonoBehaviour {

	//Menu to be sat active false.
	public GameObject menu1;
	//Menu to be set active true.
	public GameObject menu2;

	void OnMouseDown () {
		menu1.SetActive(false);
		menu2.SetActive(true);
	}
}
