using UnityEngine;

public class CurrentLevelText : MonoBehaviour {

    //  poor design, create class here again or in tandem with menu system first draft system.
    //  clunky mechanics
    //  out of housing to avoid overhead of class inheritance. 
	int currentLevel;
	GUIText text;

	
	void Start () {

		currentLevel = PlayerPrefs.GetInt("LevelDifficulty");
		text = GetComponent<GUIText>();
		// A stored 0 means unset or reset and is shown as level 1, matching the game controller.
		if(currentLevel == 0)
		{
			currentLevel = 1; 
		}
		text.text = "LEVEL " + currentLevel;
	}

}
