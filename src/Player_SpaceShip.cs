/*
 * Fires single PlayerBullet shots from the first spawn point and, on the menu, periodically slides
 * two child pets out and back. Start pools 15 disabled bullets with the clamped upgrade attack
 * added to their damage. Only when atMainMenu is set does it schedule ActivePet every 4 s after a
 * 2 s wait. ActivePet tweens the pets outward, sets canShootAtPet when the right-hand tween
 * finishes and starts Deactivepet. After timeDeActivePet seconds, Deactivepet clears the flag and
 * tweens the pets back. Each shot copies the current canShootAtPet onto its bullet, so only
 * bullets fired while the pets are out carry true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_SpaceShip : MonoBehaviour {

	public GameObject bulletsPrefab;
	private Queue<GameObject> bulletPools;

    public Transform[] bulletSpawn;

	public GameObject fireSpark;

	public bool atMainMenu;

	private float countTimeDelay;
	
	private float groupBulletDelay;
	public float bullet1Delay = 0.1f;
	
	private bool readyToShoot;

	public float timeDeActivePet = 10f;

	private float countGroupBulletDelay;
	
	private int groupBulletShooted;

	public bool canShootAtPet = false;

	private float bulletDelay;

	/// <summary>
	/// Base plus added attack, capped at maxUpgradeAttack; for example, 6 + 2 with a cap of 10
	/// returns 8.
	/// </summary>
	public float calculateUpgradeAttack()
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
		
		// Only 15 instances are made, and each shot uses one. At the default 0.1 s interval the
		// queue wraps after about 1.5 s.
		for (int i = 0; i < 15; i++)
		{
			GameObject go = (GameObject)Instantiate(bulletsPrefab,bulletSpawn[0].position,bulletSpawn[0].rotation);

			go.SetActive(false);

			go.GetComponent<PlayerBullet>().damage += calculateUpgradeAttack();

			
			go.SetActive(false);

			bulletPools.Enqueue(go);
			
		}
		
		bulletDelay = bullet1Delay;
		groupBulletDelay = bulletDelay * 3;

		if(atMainMenu)
		{
			// InvokeRepeating finds ActivePet by its string name, so renaming the method silently
			// stops the menu animation.
			InvokeRepeating("ActivePet", 2, 4);
		}
		
		
		
	}



	void shoot ()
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

		// Firing here depends only on countTimeDelay, so a shot leaves every bulletDelay. The
		// burst counter and readyToShoot still cycle but do not gate the shot.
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
                AudioManager.instance.playBullet2Sound();
            }


			
			GameObject go = bulletPools.Dequeue();
			go.transform.position = bulletSpawn[0].position;
			go.transform.rotation = bulletSpawn[0].rotation;
			// The bullet takes the current bulletUpgrade and pet flag at firing time rather than
			// at pooling time, before UpGradeBullet() runs and before activation.
			go.GetComponent<PlayerBullet>().levelBullet = GetComponent<PlayerController>().bulletUpgrade;
			go.GetComponent<PlayerBullet>().canShootAtPet = canShootAtPet;
			go.GetComponent<PlayerBullet>().UpGradeBullet();
			go.SetActive(true);
			bulletPools.Enqueue(go);
			
			groupBulletShooted ++;

			fireSpark.SetActive(true);

			if (groupBulletShooted == 4)
			{
				groupBulletShooted = 0;
				
				readyToShoot = false;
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

		if (countTimeDelay < bulletDelay)
		{
			countTimeDelay += Time.deltaTime;
			
			fireSpark.SetActive(false);
			
		}
		else
		{
			countTimeDelay = 0;

			
			GameObject go = bulletPools.Dequeue();
			go.transform.position = bulletSpawn[0].position;
			go.transform.rotation = bulletSpawn[0].rotation;
			// Menu shots use a fixed level of 2 and are hidden after 0.4 s by deactiveBullet, the
			// only place in this class where a fired bullet is disabled.
			go.GetComponent<PlayerBullet>().levelBullet =2;
			go.GetComponent<PlayerBullet>().canShootAtPet = canShootAtPet;
			go.GetComponent<PlayerBullet>().UpGradeBullet();
			go.SetActive(true);
			StartCoroutine(deactiveBullet(go, 0.4f));
			bulletPools.Enqueue(go);
			fireSpark.SetActive(true);
			groupBulletShooted++;

			if (groupBulletShooted == 4)
			{
				groupBulletShooted = 0;
				
				readyToShoot = false;
			}
		}
	}

	public void ActivePet() {



		
	
		// FindChild searches only direct children. Both pets are looked up again on every call.
		Transform petLeft = transform.FindChild ("PetLeft");

		Transform petRight = transform.FindChild ("PetRight");

		// Tweens a value from 0 to -46 over 0.5 s and writes it into PetLeft's local x.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", -46, "time", 0.5f, "onupdate", (System.Action<object>)((newValue) =>  {
			petLeft.localPosition = new Vector2((float)newValue,petLeft.localPosition.y);
		})));

		// Mirror tween to +46. Its completion callback is what turns canShootAtPet on, so the flag
		// stays false during the 0.5 s slide.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 46, "time", 0.5f, "onupdate", (System.Action<object>)((newValue) =>  {
			petRight.localPosition = new Vector2((float)newValue,petLeft.localPosition.y);
		}), "oncomplete",(System.Action<object>)((newValue) =>  {

			canShootAtPet = true;


		})));

		// Each ActivePet call starts its own Deactivepet timer. With the 4 s repeat and the
		// default 10 s timer, several run at once (three are pending at 11 s), and each one
		// retracts the pets when it expires.
		StartCoroutine(Deactivepet());
		
	}
	
	IEnumerator Deactivepet() {
		
		// Waits timeDeActivePet seconds (10 by default), then clears the flag before the pets
		// start sliding back.
		yield return new WaitForSeconds(timeDeActivePet);

		canShootAtPet = false;
		
		
		Transform petLeft = transform.FindChild ("PetLeft");
		
		Transform petRight = transform.FindChild ("PetRight");

		iTween.ValueTo (gameObject, iTween.Hash ("from", -46, "to", 0, "time", 0.5f, "onupdate", (System.Action<object>)((newValue) =>  {
			petLeft.localPosition = new Vector2((float)newValue,petLeft.localPosition.y);
		})));
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 46, "to", 0, "time", 0.5f, "onupdate", (System.Action<object>)((newValue) =>  {
			petRight.localPosition = new Vector2((float)newValue,petLeft.localPosition.y);
		})));
		
		
	}

	IEnumerator deactiveBullet(GameObject go, float delay)
	{
		// Hides the bullet after delay seconds; only the menu shot starts this coroutine.
		yield return new WaitForSeconds(delay);
		
		go.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		// On the menu the local PlayerAttribute flag gates firing. In play the GameController flag
		// does, and the spark is switched off when firing is blocked.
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
				shoot();
			}
			else
			{
				fireSpark.SetActive(false);
			}
		}
	}
}
