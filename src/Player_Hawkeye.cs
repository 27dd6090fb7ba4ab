/*
 * Fires the Hawkeye plane's guns from a fixed pool of 60 pre-made bullets. Start builds the pool,
 * setting each bullet's lane flags by its index mod 6 and adding the attack upgrade to its damage.
 * Update fires only while shooting is allowed. In game, shoot fires volleys whose lane count grows
 * with PlayerController.bulletUpgrade; at the main menu, shootAtMainMenu always fires six lanes
 * without sound. Both fire in bursts of four volleys bulletDelay apart, then wait
 * groupBulletDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Hawkeye : MonoBehaviour {

	public GameObject bulletsPrefab;
	Queue<GameObject> bulletPools;
	public Transform[] bulletSpawn;
	public GameObject fireSpark;
	private float countTimeDelay;
	private float countGroupBulletDelay;
	public float bullet1Delay = 0.1f;
	private float bulletDelay;
	private float groupBulletDelay;
	private bool readyToShoot;
	private int groupBulletShooted;
	public int defaultBulletLane = 2;
	public bool atMainMenu;


	// Use this for initialization
	void Start () {
		readyToShoot = true;
		groupBulletShooted = 0;
		bulletPools = new Queue<GameObject> ();
		// The queue is reused in order: a bullet goes back to the tail right after it fires, so it
		// is taken again 60 bullets later.
		for (int i = 0; i < 60; i++) {
			GameObject bullet = Instantiate (bulletsPrefab, bulletSpawn [i % 6].position, bulletSpawn [i % 6].rotation) as GameObject;
			bullet.SetActive (false);
			bullet.GetComponent<Bullet4> ().damage += calculateUpgradeAttack ();
			// By lane i%6, lanes 0 and 1 are centered, lanes 2 and 4 have isRight false, lanes 3
			// and 5 have it true, and lanes 4 and 5 get xSpeed 90.
			if (i % 6 == 0 || i % 6 == 1) {
				bullet.GetComponent<Bullet4> ().isCenter = true;
			} else {
				bullet.GetComponent<Bullet4> ().isCenter = false;
				if (i % 6 == 2 || i % 6 == 4) {
					bullet.GetComponent<Bullet4> ().isRight = false;
				} else if (i % 6 == 3 || i % 6 == 5) {
					bullet.GetComponent<Bullet4> ().isRight = true;
				}
			}
			if (i % 6 == 4 || i % 6 == 5) {
				bullet.GetComponent<Bullet4> ().xSpeed = 90;
			}
			bullet.GetComponent<Bullet4> ().reset ();
			bulletPools.Enqueue (bullet);
		}
		bulletDelay = bullet1Delay;
		// With the default 0.1 s, a burst is four volleys 0.1 s apart followed by a 0.3 s pause.
		groupBulletDelay = bulletDelay * 3;
	}

	/// <summary>
	/// Default attack plus the bonus from GameConstant, capped at maxUpgradeAttack; Start adds it
	/// once to each pooled bullet's damage.
	/// </summary>
	private float calculateUpgradeAttack(){
		float result = this.GetComponent<UpgradeAttribute>().defaultUpgradeAttack + GameConstant.getAttackAdded();
		if(result >= GetComponent<UpgradeAttribute>().maxUpgradeAttack){
			result = GetComponent<UpgradeAttribute>().maxUpgradeAttack;
		}
		return result;
	}
	private void shoot(){
		// After a burst the pause counter grows; once it reaches groupBulletDelay, or whenever
		// readyToShoot is already true, it resets and firing is allowed.
		if (countGroupBulletDelay < groupBulletDelay && readyToShoot == false) {			
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive (false);
		} else {
			countGroupBulletDelay = 0;
			readyToShoot = true;
		}
		if (groupBulletShooted < 4 && readyToShoot == true) {
			if (countTimeDelay < bulletDelay) {
				countTimeDelay += Time.deltaTime;
				fireSpark.SetActive (false);
			} else {
				countTimeDelay = 0;
				if(GameConstant.DEBUG_MODE == false){
					AudioManager.instance.playBulletSound();
				}
				// Lane count is defaultBulletLane plus 2 per bullet upgrade; for example, a
				// default of 2 with one upgrade fires lanes 0 to 3. Flags are set again per lane
				// because a pooled bullet may have been made for another lane.
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController> ().bulletUpgrade * 2; i++) {
					GameObject bullet = bulletPools.Dequeue (); 					
					// bullet prefab at point of origin
					bullet.transform.position = bulletSpawn [i].position;
					bullet.transform.rotation = bulletSpawn [i].rotation;
					bullet.GetComponent<Bullet4> ().reset ();
					if (i % 6 == 0 || i % 6 == 1) {
						bullet.GetComponent<Bullet4> ().isCenter = true;
					} else {
						bullet.GetComponent<Bullet4> ().isCenter = false;
						if (i % 6 == 2 || i % 6 == 4) {
							bullet.GetComponent<Bullet4> ().isRight = false;
						} else if (i % 6 == 3 || i % 6 == 5) {
							bullet.GetComponent<Bullet4> ().isRight = true;
						}
					}
					if (i % 6 == 2 || i % 6 == 3) {
						bullet.GetComponent<Bullet4> ().xSpeed = 50;
					} 
					if (i % 6 == 4 || i % 6 == 5) {
						bullet.GetComponent<Bullet4> ().xSpeed = 90;
					}		
					bullet.SetActive (true);
					bulletPools.Enqueue (bullet);
				}		
				groupBulletShooted++;
				fireSpark.SetActive (true);

				// After the fourth volley, firing stops until the pause ends.
				if (groupBulletShooted == 4) {
					groupBulletShooted = 0;
					readyToShoot = false;
				}
			}
		}		
	}
	private void shootAtMainMenu(){
		if (countGroupBulletDelay < groupBulletDelay && readyToShoot == false) {			
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive (false);
		} else {
			countGroupBulletDelay = 0;
			readyToShoot = true;
		}
		if (groupBulletShooted < 4 && readyToShoot == true) {
			if (countTimeDelay < bulletDelay) {
				countTimeDelay += Time.deltaTime;
				fireSpark.SetActive (false);
			} else {
				countTimeDelay = 0;	
				// Always six lanes, and flags are not set again; as long as every volley takes six
				// bullets from the 60, the bullet dequeued for lane i was made for lane i%6 in
				// Start.
				for (int i = 0; i < 6; i++) {
					GameObject bullet = bulletPools.Dequeue (); 					
					// bullet prefab at point of origin
					bullet.transform.position = bulletSpawn [i].position;
					bullet.transform.rotation = bulletSpawn [i].rotation;
					bullet.GetComponent<Bullet4> ().reset ();
					bullet.SetActive (true);
					bulletPools.Enqueue (bullet);
				}		
				groupBulletShooted++;
				fireSpark.SetActive (true);

				if (groupBulletShooted == 4) {
					groupBulletShooted = 0;
					readyToShoot = false;
				}
				
			}
		}		
	}
	void Update () {	
		// At the main menu the plane's own PlayerAttribute gates firing; in game the shared
		// GameController flag does, and the spark is hidden while it is off.
		if (atMainMenu) {
			if (gameObject.GetComponent<PlayerAttribute> ().allowToShoot) {				
				shootAtMainMenu ();
			}
		} else if (GameController.instance.allowToShoot) {
			shoot ();
		} else {
			fireSpark.SetActive (false);
		}
	}
}
