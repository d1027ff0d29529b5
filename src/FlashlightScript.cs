using UnityEngine;

public class FlashlightScript : MonoBehaviour {



    //  Turns off and on flashlight attached to camera which also is attached to player 
	public GameObject flashlight;
	public bool on;
    public AudioClip switchSound;
	// Use this for initialization
	void Awake()
	{
		on = true;
		
	}

	// Update is called once per frame
	void Update () 
    {

       

        //  turns the light source on or off and plays sound switch audio 
        if(Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Left mouse click toggles the light.
            if (on)
                on = false;
            else
                on = true;

            AudioSource.PlayClipAtPoint(switchSound, transform.position, 0.1f);
        }

        
		flashlight.SetActive(on);
		if(Camera.main.gameObject != null)
        flashlight.transform.rotation = Quaternion.Lerp(flashlight.transform.rotation, Camera.main.transform.rotation,0.1f);
    }
}
