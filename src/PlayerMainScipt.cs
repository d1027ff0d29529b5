using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class PlayerMainScipt : MonoBehaviour {

	//  a couple of gui properties created in the interface of inspector 

    public GameObject staminaBar, healthBar; // gui placeholders simple GUIText 
    // These 2 properties in or out of this class will buff or nerf overall gameplay 

    [Range(0, 100)]
    public float health; // players health 100 max 
    [Range(0, 100)]
    public float stamina; // at 0 stamina the player's speed will be regulated to walking at the rate stamina restores   
    public GUITexture damageIndicater;


    // hide is true when player is in locker
    [HideInInspector]
    public bool hiding;

    Rect staminaStatus;
    Rect healthStatus;
    [HideInInspector]
    public GUITexture staminaGUI;
    [HideInInspector]
    public GUITexture healthGUI;
    //  seen is true once an enemy has come within sight of player (appear in game camera )
    [HideInInspector]
    public bool seenByEnemy;

    private FirstPersonController cc;
    private GameControllerScript gcs;
    private Vortex vor;
    //  twirl effect that indicates player has received damage 
    private float twirlAmount;
    private float nextTwirlAmount;
    private float timer;
    //  because the twirl effect has a horrible tendency twirling easily goes out of control 
    //  used flip flop to have 1 twirl on the positive scale and another on the negative scale 
    private bool plus; 
    //  for the red death indicator around the player. I did not want the overhead of yet another script to handle 
    //  this one simple functionality 
    private Color fade;

	void Awake()
	{
        cc = GetComponent<FirstPersonController>();
		health = 100;
		staminaStatus = new Rect(0,0,0,0);
		healthStatus = new Rect(0,0,0,0);
        staminaGUI = staminaBar.GetComponent<GUITexture>();
        healthGUI = healthBar.GetComponent<GUITexture>();
		fade = damageIndicater.color;
		vor = Camera.main.gameObject.GetComponent<Vortex>();
	}

	void FixedUpdate()
	{
		
		stamina = cc.stamina;
		
		staminaStatus.width = stamina * 3f;
		healthStatus.width = health * 3f;
		staminaGUI.pixelInset = staminaStatus;
		healthGUI.pixelInset = healthStatus;

		//darken red on low health
		damageIndicater.color = fade;
		// Alpha goes from 0 at 100 health to about 0.67 at 0. It is set after the assignment
		// above, so the colour lags one step.
		fade.a = (1.0f - (health/100f))/1.5F;

		if(health < 1)	
		{
			health = 0;
			fade = Color.black;
		}
		else if (health < 100)
			health += 0.02f;
		else
			health = 100;

        while(!gameObject.activeSelf)
        {
            health += 0.01f;
            staminaStatus.width = stamina * 3f;
            healthStatus.width = health * 3f;
        }


		//Wierd ass effect 
		if(timer > 1.5f) // flip flop
		{
			// Every 1.5 s a new twirl target of (100 - health) / 10 is set, for example 6 at 40
			// health.
			ChangeValue((100-health)/10);
			timer = 0;
		}
		else
		{
			timer += Time.deltaTime;
		}
		// Easing 1% per step keeps the twirl change slow.
		twirlAmount = Mathf.Lerp(twirlAmount, nextTwirlAmount, 0.01f);
		vor.angle = twirlAmount;

	}

	void ChangeValue(float value)
	{
		
		// The sign alternates on each call so the twirl swings back and forth instead of building
		// up in one direction.
		if(plus) // negative or postive twirl?
		{
			plus = false;
		}
		else
		{
			plus = true;
			value *= -1;
		}
		nextTwirlAmount = value;
		
	}


}
