using UnityEngine;

public class DamageSystemNotification : MonoBehaviour {
    //  Seperate class from DamagedSystem so not overloading some classes on Awake calls 

    public GameObject icon;
    private DamagedSystem ds;

	void Start ()
    {
        ds = GetComponent<DamagedSystem>();
    }
	
	void Update ()
    {
        // The icon is polled every frame, so it follows repairs and fresh damage.
        icon.SetActive(ds.damaged);

	}
}
