/*
 * Fires bursts of pooled Bullet5 volleys, one bullet per lane, each placed at and aimed by its own
 * spawn transform. Start creates 60 disabled instances spread over the first six spawn points,
 * adds the clamped upgrade attack to their damage and sets the volley and burst delays. Update
 * routes each frame to shoot or shootAtMainMenu. Both run the same two-timer cycle of four volleys
 * followed by a pause, and both recycle bullets through the queue in ring order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_KingKong : MonoBehaviour {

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
			// Using i % 6 cycles the initial placement over spawn points 0 to 5, so the spawn
			// array needs at least six entries.
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn[i%6].position,bulletSpawn[i%6].rotation);

			go.SetActive(false);

			go.GetComponent<Bullet5>().damage += calculateUpgradeAttack();

			bulletPools.Enqueue(go);

		}
		
		bulletDelay = bullet1Delay;
		// The pause between bursts is three volley intervals: 0.3 s with the default 0.1 s.
		groupBulletDelay = bulletDelay * 3;
		
		
		
	}

	/// <summary>
	/// Base upgrade attack plus the added attack, capped at maxUpgradeAttack; for example, 4 + 4
	/// with a cap of 7 gives 7.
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






	// kingkong shoot
	void shoot ()
	{
		
		// Each frame in which readyToShoot is true lands in the else branch and zeroes the pause
		// counter, so every pause starts counting from zero.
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

                

                AudioManager.instance.playBulletSound();
				
				// Lane i uses bulletSpawn[i], so the lane count defaultBulletLane + 2 ×
				// bulletUpgrade must stay within the spawn array. With the defaults and upgrade 2
				// that is 6 lanes.
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController>().bulletUpgrade * 2; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					// Rotation is set as well as position because a recycled bullet still carries
					// the transform of whichever lane it last flew from.
					go.transform.rotation = bulletSpawn[i].rotation;

					go.SetActive(true);

					
					bulletPools.Enqueue(go);
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				
				
				// Four volleys make a burst. Clearing readyToShoot hands control to the pause
				// timer at the top of the method.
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
				
				
				// The menu preview always fires six lanes, taken from spawns 0 to 5, and plays no
				// sound.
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
			// In play the GameController flag gates firing, and the spark is turned off on every
			// frame that shooting is blocked.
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
