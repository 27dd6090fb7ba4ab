/*
 * Controls an enemy with a single gun object that spins a full turn every 4 seconds while firing
 * two bullets per volley. It starts immune. RotationGun turns damage on, starts the volley loop
 * once and restarts its own spin tween each time it completes. Body and gun sprites follow the
 * EnemyAttribute health ratio in four bands. After 19 seconds, MoveOutScreen returns the object to
 * its starting local y and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBoss3 : MonoBehaviour {
	public GameObject bulletPrefab;
	public bool canShoot = false;
	public float timeAllowShoot = 2f;
    public float shootDelay = 1f;
    public float delayMove = 5f;

	float timeCheck = 0f;
	private Transform target;
	float currentX;
	List<GameObject> bulletList;
	public Sprite[] breakerSprites;
	public Sprite[] gunBreakerSprites;
	public GameObject guns;
	SpriteRenderer sp;
	EnemyAttribute e;
	float posYStart;
	float rate;

    void Start (){
        bulletList = new List<GameObject>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // FireStack, bulletSpawn and bulletSpawn1 are all found by name under the gun object.
        guns.transform.FindChild("FireStack").gameObject.SetActive(false);
        sp = GetComponent<SpriteRenderer>();
        e = GetComponent<EnemyAttribute>();
        // Immune until RotationGun first runs.
        e.allowTakeDamage = false;

        posYStart = transform.localPosition.y;
        Invoke("MoveOutScreen", 19f);
    }

    void MoveOutScreen() {
        iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition.y, "to", posYStart, "time", 2f, "onupdate", (System.Action<object>)((y) =>{
                transform.localPosition = new Vector2(transform.localPosition.x, (float)y);
            }), "oncomplete", (System.Action<object>)((y) =>{
                DestroyObject(gameObject);
            })));
    }

	public void RotationGun() {
		if(!e.allowTakeDamage){
			e.allowTakeDamage = true;
		}
		if(!canShoot){
			// StartShoot sets canShoot before its first yield, so repeated RotationGun calls do
			// not start a second loop.
			StartCoroutine(StartShoot());
		}

        // Rotating from 0 to -360 over 4 s makes one full turn, and because oncomplete names
        // RotationGun, the spin repeats from 0.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", -360, "time", 4f, "delay", 0, "onupdate", (System.Action<object>)((x) =>{
			guns.transform.eulerAngles = new Vector3(0, 0, (float)x);
		}), "oncomplete", "RotationGun"));
	}
		
	IEnumerator StartShoot() {
        // Fires at once, then again every shootDelay seconds of scaled time as the coroutine
        // restarts itself.
        shoot();
		canShoot = true;

		yield return new WaitForSeconds (shootDelay);
		StartCoroutine(StartShoot());
	}
		
	void Update () {
		// For example, a ratio of 0.6 falls in the 0.5–0.75 band, which selects index 1 for both
		// the body and the gun.
		rate = e.health/e.maxHealth;
		if(rate> 0.75f){
			if(sp.sprite!=breakerSprites[0]){
				sp.sprite = breakerSprites[0];
				guns.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[0];

			}
		}else if(rate>0.5f && rate<=0.75f){
			if(sp.sprite!=breakerSprites[1]){
				sp.sprite = breakerSprites[1];
				guns.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[1];
			}
		}else if(rate>0.25f && rate<=0.5f){
			if(sp.sprite!=breakerSprites[2]){
				sp.sprite = breakerSprites[2];
				guns.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[2];
			}
		}else if(rate<=0.25f){
			if(sp.sprite!=breakerSprites[3]){
				sp.sprite = breakerSprites[3];
				guns.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[3];
			}
		}
	}

    void OnTriggerExit2D(Collider2D other){
        if (other.tag.Equals("allowshoot")){
			gameObject.tag = "destroyed";
        }
    }

	void shoot() {
		if(AudioManager.instance){
			AudioManager.instance.playBulletSound();
		}	
		// Both bullets take the gun's current rotation, so successive volleys point in new
		// directions as the gun spins.
		bulletList.Add(Instantiate(bulletPrefab, guns.transform.FindChild("bulletSpawn").position, guns.transform.rotation)as GameObject);
		bulletList.Add(Instantiate(bulletPrefab, guns.transform.FindChild("bulletSpawn1").position, guns.transform.rotation)as GameObject);
        guns.transform.FindChild("FireStack").gameObject.SetActive(true);
        // The muzzle flash is hidden again after 0.2 s.
        Invoke("DisableFireStack", 0.2f);
    }

    void DisableFireStack() {
        guns.transform.FindChild("FireStack").gameObject.SetActive(false);
    }
}
