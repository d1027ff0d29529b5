/*
 * Keeps the player's health and stamina going while the player object is inactive in camera view.
 * While the player is active, it caches health and stamina each fixed step. While the player is
 * inactive, it draws the bars from the cache, regenerates the cached values and writes them back
 * to the player scripts.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;


public class InactivePlayerStatusHelper : MonoBehaviour {

    private GameObject player;
    private PlayerMainScipt pm;
    private FirstPersonController fpc;

    private float health;
    private float stamina;
    

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pm = player.GetComponent<PlayerMainScipt>();
        fpc = player.GetComponent<FirstPersonController>();
        
    }

    //capture active player status for transcend into camera view mode 
    void FixedUpdate()
    {
        Rect staminatextureStatus = new Rect(0,0,0,0);
        Rect healthtextureStatus = new Rect(0, 0, 0, 0);

        GUITexture staminaGUI, healthGUI;
        staminaGUI = pm.staminaGUI;
        healthGUI = pm.healthGUI;

        //pause health and stamina when switching to camera view 
        if (!player.activeSelf)
        {
            // Bars are 3 pixels per point, so 100 gives 300 pixels. Per step, health regains 0.01
            // and stamina 0.1, both capped at 100.
            staminatextureStatus.width = stamina * 3f;
            healthtextureStatus.width = health * 3f;
            staminaGUI.pixelInset = staminatextureStatus;
            healthGUI.pixelInset = healthtextureStatus;
            if (health < 100)
                health += 0.01f;
            else
                health = 100;
            if (stamina < 100)
                stamina += 0.10f;
            else
                stamina = 100;
            fpc.stamina = stamina;
            pm.health = health;

        }
        else
        {
            stamina = fpc.stamina;
            health = pm.health;
        }
        
    }

  
}
