using UnityEngine;

public class MiniMapPlayerPos : MonoBehaviour {

    //  More random length conversion to clean up another convulted transform system that gets picked 
    //  up in the Update () call 

    public Transform playerIcon;

    private Transform player;
    private Vector3 playerPos;



	void Awake ()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update ()
    {
       
        // World x and z are scaled into the minimap's local space; x = 14.8 maps to 0.34.
        playerPos.x = (player.position.x - 14.8f) / 52.6578f + 0.34f;
        playerPos.y = (player.position.z - 14.59f) / 36.82164f + 0.34f;
        // A fixed depth of 5 keeps the icon in front of the map.
        playerPos.z = 5;

        playerIcon.localPosition = playerPos;





	}
}
