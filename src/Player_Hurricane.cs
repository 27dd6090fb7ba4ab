/*
 * Drives a player weapon that fires volleys of pooled bullets from a single spawn point, in
 * bursts. Start fills a queue with 60 disabled instances of the prefab, adds the clamped upgrade
 * attack to each one's damage and flags them alternately left and right. Update picks
 * shootAtMainMenu or shoot, depending on atMainMenu and the matching allowToShoot flag. Both share
 * two timers: countTimeDelay spaces the volleys and countGroupBulletDelay times the pause after
 * every fourth volley. Both recycle bullets by dequeuing, activating and re-enqueuing them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Hurricane : MonoBehaviour {

	public GameObject bulletsPrefab;
	private Queue<GameObject> bulletPools;

    public Transform bulletSpawn;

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

	private bool setUpBulletLeft = true;

	/// <summary>
	/// Sums the base upgrade attack and GameConstant.getAttackAdded(), capped at maxUpgradeAttack.
	/// For example, 5 + 3 with a cap of 6 returns 6, and a sum equal to the cap passes through
	/// unchanged.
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

	// Initialize
	void Start () {

		readyToShoot = true;

		groupBulletShooted = 0;

		bulletPools = new Queue<GameObject>();

		// Sixty instances are made once and the queue never grows, so a bullet is handed out again
		// after sixty dequeues whether or not it is still in flight.
		for (int i = 0; i < 60; i++)
		{
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn.position,Quaternion.identity);

			// Added onto the prefab's own damage once per instance, so a later change to the
			// upgrade attack does not reach bullets already in the pool.
			go.GetComponent<Bullet2>().damage += calculateUpgradeAttack();

			if (setUpBulletLeft)
			{
				go.GetComponent<Bullet2>().resetPos ();

				go.GetComponent<Bullet2>().isLeft = true;
			}
			else
			{
				go.GetComponent<Bullet2>().resetPos ();

				go.GetComponent<Bullet2>().isLeft = false;
			}

			go.SetActive(false);

			bulletPools.Enqueue(go);

			// Toggling makes pool entries alternate left, right, left. With the default two lanes
			// every volley takes an even count, and 60 is even, so even lanes keep receiving
			// left-flagged bullets.
			setUpBulletLeft = !setUpBulletLeft;
		}

		bulletDelay = bullet1Delay;
		// With the default 0.1 s between volleys, the pause after each burst of four is 0.3 s.
		groupBulletDelay = bulletDelay * 3;



	}


	void shoot ()
	{

		// While a burst is paused, time accumulates toward groupBulletDelay. Once that is reached,
		// or whenever readyToShoot is already true, the counter resets to zero and firing is
		// allowed.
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
			// A volley fires only after countTimeDelay reaches bulletDelay. The reset to zero
			// drops any overshoot, so at low frame rates volleys come somewhat more than
			// bulletDelay apart.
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

				// Lane count is defaultBulletLane plus two per bulletUpgrade, so the default 2
				// with upgrade 1 gives 4 bullets.
				for (int i = 0; i < defaultBulletLane + GetComponent<PlayerController>().bulletUpgrade * 2; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn.position;


					go.GetComponent<Bullet2>().resetPos ();

				// Lanes pair up by width: 0 and 1 get 40, 2 and 3 get 80, 4 and 5 get 120. A lane
				// from 6 up keeps whatever width its bullet last had.
				if(i == 0 || i == 1)
				{
					go.GetComponent<Bullet2>().setBulletWide(40f);
				}
				
				if(i == 2 || i == 3)
				{
					go.GetComponent<Bullet2>().setBulletWide(80f);
				}
				
				if(i == 4 || i == 5)
				{
					go.GetComponent<Bullet2>().setBulletWide(120f);
				}
				
				
				
				go.SetActive(true);

					// Re-enqueuing right after activation returns the bullet to the tail, so the
					// queue works as a ring that always holds all 60 instances.
					bulletPools.Enqueue(go);


				}




				
				groupBulletShooted++;


				fireSpark.SetActive(true);

				// After the fourth volley the burst ends, and the pause branch at the top takes
				// over on the following frames.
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
				
				
				// The menu preview always fires six lanes regardless of bulletUpgrade, and it
				// plays no sound.
				for (int i = 0; i < 6; i++)
				{
					GameObject go = bulletPools.Dequeue();
					
					go.transform.position = bulletSpawn.position;

					
					go.GetComponent<Bullet2>().resetPos ();

					if(i == 0 || i == 1)
					{
						go.GetComponent<Bullet2>().setBulletWide(40f);
					}
					
					if(i == 2 || i == 3)
					{
						go.GetComponent<Bullet2>().setBulletWide(80f);
					}
					
					if(i == 4 || i == 5)
					{
						go.GetComponent<Bullet2>().setBulletWide(120f);
					}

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
			// Outside the menu the GameController gate is checked every frame, and the spark is
			// forced off whenever shooting is not allowed.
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
