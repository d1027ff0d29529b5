using UnityEngine;

public class PlayerSight : MonoBehaviour {

    //  raycasts within the players view cone to see if enemy is within sight ( will cause enemies to speed up) 
    public Transform enemy1;
    public Transform enemy2;
    public Transform enemy3;
    public float FOV; // the cone radius 
    public AudioClip enemySighted;



    private bool sighted;
    private float timer;
    
    void Update()
    {
		// After a sighting, the sound is held back for 10 seconds.
		if (sighted && timer > 10)
		{
			sighted = false;
		}
		else
			timer += Time.deltaTime;


        CheckAngle(enemy1);
        // enemy1 is always checked, and enemy2 and enemy3 only while active.
        if (enemy2.gameObject.activeSelf)
            CheckAngle(enemy2);
        if (enemy3.gameObject.activeSelf)
            CheckAngle(enemy3);
        GetComponent<PlayerMainScipt>().seenByEnemy = sighted;
	
	}

    void CheckAngle(Transform target)
    {
        Vector3 enemyPos = target.position;
        Vector3 targetDir = enemyPos - transform.position;
        RaycastHit hit;
        float targetAngle = Vector3.Angle(targetDir, transform.forward);
        // FOV is the full cone, so it is compared with half the angle.
        if (targetAngle < FOV * 0.5f)
        {
            //raycast to target, if enemy player sees
            if (Physics.Raycast( transform.position + Vector3.up, targetDir.normalized, out hit))
            {
                if (hit.collider.gameObject.CompareTag("Enemy") && sighted == false)
                {
                    timer = 0;
                    sighted = true;
                    AudioSource.PlayClipAtPoint(enemySighted, transform.position, 0.5f);

                }
            }
        }
    }

}
