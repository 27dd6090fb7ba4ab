/*
 * Fires bursts of pooled Bullet1 volleys, placing and aiming each lane's bullet at its own spawn
 * transform. Start builds 60 disabled bullets over the first six spawns, raises their damage by
 * the clamped upgrade attack and sets the volley delay and the pause of three volley intervals.
 * Every frame, Update hands off to shoot or shootAtMainMenu. Both fire a volley whenever
 * countTimeDelay reaches bulletDelay, stop after four volleys and wait out the pause, reusing
 * bullets through the queue in ring order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Titan : MonoBehaviour {

	public GameObject bulletsPrefab;
	private Queue<GameObject> bulletPools;
	
	public Transform[] bulletSpawn;
	
	public GameObject fireSpark;
	
	public bool atMainMenu;
	
	private float countTimeDelay;
	private float countGroupBulletDelay;
	
	private float bulletDelay;
	private float groupBulletDelay;
	
	public float bullet1Delay = 0.1f;
	
	private bool readyToShoot;
	
	private int groupBulletShooted;
	
	public int defaultBulletLane = 2;
	
	
	// Initialize
	void Start () {
		
		readyToShoot = true;
		
		groupBulletShooted = 0;
		
		bulletPools = new Queue<GameObject>();
		
		for (int i = 0; i < 60; i++)
		{
			// Spawn index i % 6 puts pooled bullets at spawns 0 to 5 in turn, so the array needs
			// at least six entries.
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn[i%6].position,bulletSpawn[i%6].rotation);
			
			go.SetActive(false);
			
			go.GetComponent<Bullet1>().damage += calculateUpgradeAttack();
			
			bulletPools.Enqueue(go);
			
		}
		
		bulletDelay = bullet1Delay;
		// The default 0.1 s gives a 0.3 s gap between bursts.
		groupBulletDelay = bulletDelay * 3;
		
		
		
	}

	/// <summary>
	/// Adds the added attack to the base value and caps it; for example, 7 + 5 with a cap of 9
	/// gives 9.
	/// </summary>
	private float calculateUpgradeAttack()
	{
		float value = GetComponent<UpgradeAttribute>().defaultUpgradeAttack + GameConstant.getAttackAdded();
		
		if (value >= GetComponent<UpgradeAttribute>().maxUpgradeAttack)
		{
			value = GetComponent<UpgradeAttribute>().maxUpgradeAttack;
		}
		
		return value;
	}
	
	
	void shoot ()
	{
		
		// The pause counter only advances while readyToShoot is false, and it is zeroed on any
		// frame where it is not.
		if (countGroupBulletDelay < groupBulletDelay && readyToShoot == false)
		{
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive(false);
		}
		else
		{
			countGroupBulletDelay = 0;
			readyToShoot = true;
			
		}
		
		if (groupBulletShooted < 4 && readyToShoot == true)
		{
			// Overshoot beyond bulletDelay is discarded by the reset below, so the real interval
			// is at least one frame longer than bulletDelay.
			if (countTimeDelay < bulletDelay)
			{
				countTimeDelay += Time.deltaTime;
				
				fireSpark.SetActive(false);
				
			}
			else
			{
				countTimeDelay = 0;

				
				
				// The sound plays on every volley, with no check here.
				AudioManager.instance.playBulletSound();
				
				// The lane count grows by two per bulletUpgrade: 2, 4, 6 for upgrades 0, 1, 2.
				// Lane i reads bulletSpawn[i].
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController>().bulletUpgrade * 2; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					go.transform.rotation = bulletSpawn[i].rotation;
					
					go.SetActive(true);
					
					bulletPools.Enqueue(go);
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				// After four volleys the burst closes, and the pause branch re-enables firing
				// later.
				if (groupBulletShooted == 4)
				{
					groupBulletShooted = 0;
					
					readyToShoot = false;
				}
			}
		}
	}
	
	void shootAtMainMenu ()
	{
		
		if (countGroupBulletDelay < groupBulletDelay && readyToShoot == false)
		{
			countGroupBulletDelay += Time.deltaTime;
			fireSpark.SetActive(false);
		}
		else
		{
			countGroupBulletDelay = 0;
			readyToShoot = true;
			
		}
		
		if (groupBulletShooted < 4 && readyToShoot == true)
		{
			if (countTimeDelay < bulletDelay)
			{
				countTimeDelay += Time.deltaTime;
				
				fireSpark.SetActive(false);
				
			}
			else
			{
				countTimeDelay = 0;
				
				
				// On the menu, every volley is six lanes wide and silent.
				for (int i = 0; i < 6; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					go.transform.rotation = bulletSpawn[i].rotation;
					go.SetActive(true);
					bulletPools.Enqueue(go);
					
					
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				if (groupBulletShooted == 4)
				{
					groupBulletShooted = 0;
					
					readyToShoot = false;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (atMainMenu)
		{
			if( gameObject.GetComponent<PlayerAttribute>().allowToShoot)
			{
				shootAtMainMenu();
			}
			
		}
		else
		{
			// GameController's flag gates in-game firing, and the spark is kept off while firing
			// is blocked.
			if (GameController.instance.allowToShoot)
			{
				shoot();
			}
			else
			{
				fireSpark.SetActive(false);
			}
		}
	}
}
