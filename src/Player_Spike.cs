/*
 * Fires bursts of pooled Bullet1 volleys with one bullet per lane, each lane using its own spawn
 * transform. Start creates 60 disabled bullets spread over the first six spawns, adds the clamped
 * upgrade attack to their damage and derives the volley and burst delays from bullet1Delay. Update
 * calls shoot or shootAtMainMenu. Both count up to bulletDelay between volleys, end a burst after
 * four volleys and wait three volley intervals before the next one, recycling bullets through the
 * queue in ring order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Spike : MonoBehaviour {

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

			// Using index i % 6 spreads the initial placement over spawns 0 to 5.
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn[i%6].position,bulletSpawn[i%6].rotation);

			go.SetActive(false);
			
			// Damage is raised once per instance here, so later upgrade changes do not reach
			// bullets already pooled.
			go.GetComponent<Bullet1>().damage += calculateUpgradeAttack();
			
			bulletPools.Enqueue(go);
			
		}
		
		bulletDelay = bullet1Delay;
		// With the default 0.1 s, volleys are 0.1 s apart and each burst is followed by a 0.3 s
		// pause.
		groupBulletDelay = bulletDelay * 3;
		
	
		
	}

	/// <summary>
	/// Returns base plus added attack, clamped to maxUpgradeAttack; for example, 3 + 2 with a cap
	/// of 10 is 5.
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
		
		// Every frame with readyToShoot true takes the else branch and zeroes the pause counter,
		// so each pause starts from zero.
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

				// The bullet sound is skipped while GameConstant.DEBUG_MODE is set; bullets still
				// fire.
				if(!GameConstant.DEBUG_MODE)
				{
					AudioManager.instance.playBulletSound();
				}

				

				// Lanes = defaultBulletLane + 2 × bulletUpgrade, for example 2 + 2×1 = 4, each
				// taken from spawn i.
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController>().bulletUpgrade * 2; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					go.transform.rotation = bulletSpawn[i].rotation;
					
					
					go.SetActive(true);
					
					// Each bullet goes back to the tail straight away, so the queue keeps all 60
					// bullets and hands out the oldest next.
					bulletPools.Enqueue(go);
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				// The fourth volley ends the burst, and readyToShoot stays false until the pause
				// timer runs out.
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
				
				
				// The menu preview always fires six lanes from spawns 0 to 5, with no sound.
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
			if (GameController.instance.allowToShoot)
			{
				// In play, shooting follows GameController's flag, and the spark is hidden on
				// every frame it is blocked.
				shoot();
			}
			else
			{
				fireSpark.SetActive(false);
			}
		}
	}
}
