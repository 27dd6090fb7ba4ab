/*
 * Two independent timers drive the body's attacks while allowToShoot is set. Every bulletDelay
 * seconds it fires a 40-bullet ring from the center plus one bullet from the tail, and every
 * rocketDelay seconds it fires two rockets and a laser from the tail spawn. disableBody stops the
 * attacks and hands off to the parent BossLevel8's bossDestroyed.
 */
using UnityEngine;

public class BossLevel8Body : MonoBehaviour {

	public Transform bulletSpawnCenter;
	public Transform bulletSpawnTail;
	public Transform rocket1Spawn;
	public Transform rocket2Spawn;

	public GameObject bulletPrefabCenter;
	public GameObject bulletPrefabTail;
	public GameObject rocketPrefab;
	public GameObject lazerPrefab;
	
	public bool allowToShoot;
	
	public float bulletDelay;
	float bulletDelayCount;

	public float rocketDelay;
	float rocketDelayCount;

	// Use this for initialization
	void Start () {
		allowToShoot = false;
	}
	void shoot(){
		// Rotations of i*9 degrees spread the 40 bullets over 0 to 351, a full circle.
		for(int i=0; i<40; i++){
			GameObject bullet = (GameObject)Instantiate(bulletPrefabCenter, bulletSpawnCenter.position, Quaternion.AngleAxis(i*9, Vector3.forward));
		}
		GameObject tailBullet = (GameObject)Instantiate(bulletPrefabTail, bulletSpawnTail.position, Quaternion.identity);
	}
	void shootRocket(){
		GameObject rocket = (GameObject)Instantiate(rocketPrefab, rocket1Spawn.position, Quaternion.identity);
		GameObject rocket2 = (GameObject)Instantiate(rocketPrefab, rocket2Spawn.position, Quaternion.identity);
	}
	
	void shootLazer(){
		GameObject lazer = (GameObject)Instantiate(lazerPrefab, bulletSpawnTail.position, Quaternion.identity);
	}
	public void disableBody(){
		allowToShoot = false;
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.transform.parent.gameObject.GetComponent<BossLevel8>().bossDestroyed();
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			bulletDelayCount += Time.deltaTime;
			// Both timers advance in the same frame, so with delays of 2 and 5 seconds both
			// attacks land together at about 10 seconds.
			rocketDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
			if(rocketDelayCount >= rocketDelay){
				shootRocket();
				shootLazer();
				rocketDelayCount = 0;
			}
		}
	}
}
