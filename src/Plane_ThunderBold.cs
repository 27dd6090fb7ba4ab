/*
 * Fires the player plane's bullets in bursts from a fixed pool. Start fills a queue with 60
 * inactive bullets and adds the upgrade damage to each bullet once. shoot and shootAtMainMenu then
 * cycle through that queue: for each lane they take the front bullet, move it to a spawn point,
 * activate it and put it at the back. Update chooses the main-menu path or the in-game path from
 * separate allow flags. Both paths share the same timers: one volley every bulletDelay, four
 * volleys per burst, then a pause of three times bulletDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Plane_ThunderBold : MonoBehaviour {

	public GameObject bulletsPrefab ;
	private Queue<GameObject> bulletPools;

	public Transform[] bulletSpawn;

	public float bullet1Delay = 0.1f;
	public int defaultBulletLane = 2;
	public GameObject fireSpark;
	public bool atMainMenu;

	private float countTimeDelay;
	private float countGroupBulletDelay;
	private float bulletDelay;
	private float groupBulletDelay;
	private bool readyToShoot;
	private int groupBulletShooted;

	private PlayerController plc;

	void Start () {
		readyToShoot = true;
		groupBulletShooted = 0;
		bulletPools = new Queue<GameObject>();

		// Spawn points are read with i%6, so bulletSpawn needs at least six entries.
		for(int i = 0; i <60 ;i++){
			GameObject obj = Instantiate(bulletsPrefab,bulletSpawn[i%6].position,Quaternion.identity)as GameObject;
			obj.SetActive(false);
			obj.GetComponent<Bullet1>().damage += calculateUpgradeAttack();
			bulletPools.Enqueue(obj);
		}

		bulletDelay = bullet1Delay;
		// With the default 0.1, volleys are 0.1 s apart and bursts are separated by a 0.3 s pause.
		groupBulletDelay = bulletDelay * 3f;


		plc = GetComponent<PlayerController>();
	}

	private float calculateUpgradeAttack(){
		float upgradeAttack = GetComponent<UpgradeAttribute> ().defaultUpgradeAttack + GameConstant.getAttackAdded();
		// Caps the bonus; for example, a default of 2 plus 5 added, with a max of 6, gives 6.
		if (upgradeAttack >= GetComponent<UpgradeAttribute> ().maxUpgradeAttack) {
			upgradeAttack = GetComponent<UpgradeAttribute>().maxUpgradeAttack;
		}
		return upgradeAttack;
	}

	private void shoot(){
		// While ready, this branch only keeps the pause counter at zero; after a burst ends it
		// counts up to groupBulletDelay before shooting is ready again.
		if (countGroupBulletDelay < groupBulletDelay && !readyToShoot) {
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive (false);
		} else {
			countGroupBulletDelay = 0;
			readyToShoot = true;
		}
		if (groupBulletShooted < 4 && readyToShoot) {
			if (countTimeDelay < bulletDelay) {
				countTimeDelay += Time.deltaTime;
				fireSpark.SetActive (false);
			} else {
				countTimeDelay = 0;
				// play bullet sound here
				if (AudioManager.instance) {
					AudioManager.instance.playBulletSound();
				}
				// The lane count grows by two per upgrade level: a default of 2 with bulletUpgrade
				// 2 fires 6 bullets from spawns 0 to 5, so each index must exist in bulletSpawn.
				for (int i = 0; i < defaultBulletLane + plc.bulletUpgrade*2; i++) {
					GameObject obj = bulletPools.Dequeue ();
					obj.transform.position = bulletSpawn [i].position;
					obj.SetActive (true);
					// Bullets are reused from the front of the queue, so if more than 60 are
					// needed at once, the oldest active bullet is moved to the new spawn point.
					bulletPools.Enqueue (obj);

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

	private void shootAtMainMenu(){
		if (countGroupBulletDelay < groupBulletDelay && !readyToShoot) {
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive (false);
		} else {
			countGroupBulletDelay = 0;
			readyToShoot = true;
		}
		if (groupBulletShooted < 4 && readyToShoot) {
			if (countTimeDelay < bulletDelay) {
				countTimeDelay += Time.deltaTime;
				fireSpark.SetActive (false);
			} else {
				countTimeDelay = 0;
				for (int i = 0; i < 6; i++) {
					GameObject obj = bulletPools.Dequeue ();
					obj.transform.position = bulletSpawn [i].position;
					obj.SetActive (true);
					bulletPools.Enqueue (obj);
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

	// Update is called once per frame
	void Update () {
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
