/*
 * Fires bursts of pooled Bullet6 volleys in which the first two lanes are sine-moving bullets and
 * any further lanes fly straight. Start builds 60 disabled bullets over the first six spawns, adds
 * the clamped upgrade attack to their damage and flags them alternately left and right. Update
 * routes to shoot or shootAtMainMenu. Both share the volley timer, the four-volley burst count and
 * the pause of three volley intervals, and both recycle bullets through the queue in ring order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Wraith : MonoBehaviour {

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
	/// <summary>
	/// Flips after each pooled bullet so that isLeft alternates through the queue.
	/// </summary>
	private bool setUpBulletLeft = true;
	
	
	// Initialize
	void Start () {
		
		readyToShoot = true;
		
		groupBulletShooted = 0;
		
		bulletPools = new Queue<GameObject>();
		
		for (int i = 0; i < 60; i++)
		{
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn[i%6].position,bulletSpawn[i%6].rotation);
			
			go.SetActive(false);
			
			go.GetComponent<Bullet6>().damage += calculateUpgradeAttack();
			
			if (setUpBulletLeft)
			{
				go.GetComponent<Bullet6>().resetPos ();

				go.GetComponent<Bullet6>().isLeft = true;
			}
			else
			{
				go.GetComponent<Bullet6>().resetPos ();

				go.GetComponent<Bullet6>().isLeft = false;
			}
			
			go.SetActive(false);
			
			bulletPools.Enqueue(go);
			
			// Entries alternate left, right, left. Since 60 and the default volley sizes are even,
			// lane 0 keeps drawing left-flagged bullets and lane 1 right-flagged ones.
			setUpBulletLeft = !setUpBulletLeft;
		}
		
		bulletDelay = bullet1Delay;
		// With the default 0.1 s, the gap after four volleys is 0.3 s.
		groupBulletDelay = bulletDelay * 3;
		
		
		
	}
	
	/// <summary>
	/// Base plus added attack, capped at maxUpgradeAttack; for example, 8 + 4 with a cap of 10
	/// returns 10.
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
		
		// Any frame with readyToShoot already true zeroes the pause counter, so the full pause is
		// timed from the end of each burst.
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

                if (AudioManager.instance)
                {
                    AudioManager.instance.playBulletSound();
                }
				
				
				// Lanes = defaultBulletLane + 2 × bulletUpgrade. The default 2 gives only the two
				// sine lanes, and each upgrade adds two straight ones.
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController>().bulletUpgrade * 2; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					go.transform.rotation = bulletSpawn[i].rotation;


					
					// Lanes from 2 up switch to straight motion at speed 15. Lanes 0 and 1 get
					// width 40, sine motion and speed 400. Both branches set every field, because
					// a recycled bullet may have served in the other role last time.
					if(i >=2)
					{
						go.GetComponent<Bullet6>().canMoveSin = false;

						go.GetComponent<Bullet6>().resetPos ();

						go.GetComponent<Bullet6>().bullet1Speed = 15f;
					}
					else
					{

						go.GetComponent<Bullet6>().resetPos ();

						go.GetComponent<Bullet6>().setBulletWide(40f);
						
						go.GetComponent<Bullet6>().canMoveSin = true;

						go.GetComponent<Bullet6>().bullet1Speed = 400f;
					}
					
					
					
					go.SetActive(true);
					
					bulletPools.Enqueue(go);
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				// The fourth volley closes the burst, and the pause timer then reopens firing.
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
				
				
				for (int i = 0; i < 6; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn[i].position;
					go.transform.rotation = bulletSpawn[i].rotation;

					// In the menu, straight lanes only clear canMoveSin and keep the bullet1Speed
					// they last had: 400 from an earlier sine lane, or the prefab's value.
					if(i >=2)
					{
						go.GetComponent<Bullet6>().canMoveSin = false;
					}
					else
					{
						
						go.GetComponent<Bullet6>().resetPos ();
						
						go.GetComponent<Bullet6>().setBulletWide(40f);
						
						go.GetComponent<Bullet6>().canMoveSin = true;
						
						go.GetComponent<Bullet6>().bullet1Speed = 400f;
					}
					
					go.SetActive(true);
					bulletPools.Enqueue(go);
					
					
				}
				
				
				
				
				groupBulletShooted++;
				
				
				fireSpark.SetActive(true);
				
				// A burst in the menu is likewise four volleys.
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
			// In play, the GameController flag decides whether shoot runs, and the spark is hidden
			// on blocked frames.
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
