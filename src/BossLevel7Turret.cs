/*
 * A gun on the BossLevel7 boss that turns toward the player and fires on a timer, adding rockets
 * once the boss sets allowShootRocket. When destroyed it marks itself done and asks the boss
 * whether every gun is gone.
 */
using UnityEngine;

public class BossLevel7Turret : MonoBehaviour {

	public Sprite brokenGun;
	
	Transform target;
	Vector3 targetDir;
	public float rotateSpeed;
	public GameObject parentBoss;
	public GameObject bulletPrefab;
	public GameObject rocketPrefab;
	public Transform bulletSpawn1;
	public Transform bulletSpawn2;
	
	public float bulletDelay;
	float bulletDelayCount;

	public bool allowToShoot;
	public bool isDestroyed;
	// Use this for initialization
	void Start () {
		isDestroyed = false;
	}
	public void destroyed(){
		allowToShoot = false;
		gameObject.tag = "destroyed";
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = brokenGun;
		// This must be set before checkBossDestroyed runs, because that method reads isDestroyed
		// on every gun, this one included.
		isDestroyed = true;
		parentBoss.GetComponent<BossLevel7>().checkBossDestroyed();
	}
	void shoot(){
		if(bulletSpawn1){
			// Each spawn point is optional, and bullets take its rotation, so they leave along the
			// direction the spawn faces.
			GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn1.position, bulletSpawn1.transform.rotation);
		}
		if(bulletSpawn2){
			GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn2.position, bulletSpawn2.transform.rotation);
		}
		if(parentBoss.GetComponent<BossLevel7>().allowShootRocket){
			// Rockets start at the turret itself and take its current aim.
			GameObject rocket = (GameObject)Instantiate(rocketPrefab, transform.position, transform.transform.rotation);
		}
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			target = GameObject.FindGameObjectWithTag("Player").transform;
			targetDir = target.position - transform.position;
			float angle = Mathf.Atan2(targetDir.y, targetDir.x)*Mathf.Rad2Deg;
			// Aims as BossLevel5Turret does: 90 is added to the angle to the player, easing by
			// rotateSpeed*deltaTime.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed*Time.deltaTime);
			bulletDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
		}
	}
}
