/*
 * Turns toward the object tagged Player and fires on a timer while allowToShoot is set; BossLevel6
 * reuses this component for its two turrets.
 */
using UnityEngine;

public class BossLevel5Turret : MonoBehaviour {

	Transform target;
	Vector3 targetDir;
	public float rotateSpeed;

	public GameObject bulletPrefab;
	public Transform bulletSpawn;

	public float bulletDelay;
	float bulletDelayCount;

	public bool allowToShoot;

	void Start () {
	
	}
	void shoot(){
		GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			target = GameObject.FindGameObjectWithTag("Player").transform;
			targetDir = target.position - transform.position;
			float angle = Mathf.Atan2(targetDir.y, targetDir.x)*Mathf.Rad2Deg;
			// Atan2 gives the angle to the player and 90 is added, so a player straight to the
			// right (0 degrees) yields 90. Lerp closes rotateSpeed*deltaTime of the gap each
			// frame, for example 2*0.02 = 4%.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed*Time.deltaTime);
			bulletDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
		}
	}
}
