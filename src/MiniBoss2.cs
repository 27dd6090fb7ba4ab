/*
 * Controls an enemy whose several guns sweep back and forth and fire together. It starts immune to
 * damage. After RotationHead swings the body from 180 to 0 degrees, MovePath turns damage on,
 * starts the repeating volley once and loops random horizontal moves. Each volley starts a
 * 10-degree sweep on every gun, then fires one bullet per gun a second later. Body and gun sprites
 * follow the EnemyAttribute health ratio in four bands. After 19 seconds, MoveOutScreen returns
 * the object to its starting local y and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBoss2 : MonoBehaviour {
	public GameObject bulletPrefab;
	public bool canShoot = false;
	public float timeAllowShoot = 2f;
    public float shootDelay = 1f;
    public float delayMove = 5f;

	float timeCheck = 0f;
	private Vector3 targetDir;
	private Transform target;
	public float minX;
	public float maxX;
	float currentX;
	List<GameObject> bulletList;
	public Sprite[] breakerSprites;
	public Sprite[] gunBreakerSprites;
	public GameObject[] guns;
	SpriteRenderer sp;
	EnemyAttribute e;
	float[] fr;
	float[] to;
	float posYStart;
	float rate;
	int n = 0;
	bool revert;

    void Start () {
		bulletList = new List<GameObject>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 0; i < guns.Length; i++) {
            guns[i].transform.FindChild("FireStack").gameObject.SetActive(false);
        }
        sp = GetComponent<SpriteRenderer>();
        e = GetComponent<EnemyAttribute>();
        // Immune until MovePath first runs.
        e.allowTakeDamage = false;
        // One start angle and one end angle per gun, indexed the same way as guns.
        fr = new float[guns.Length];
        to = new float[guns.Length];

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
	public void RotationHead() {
        // Rotates the body over 4 s, then oncomplete calls MovePath by name, and MovePath keeps
        // looping from there.
        iTween.ValueTo(gameObject, iTween.Hash("from", 180, "to", 0, "time", 4f, "delay", 0, "onupdate", (System.Action<object>)((x) => {
			transform.eulerAngles = new Vector3(0, 0, (float)x);
		}), "oncomplete", "MovePath"));
	}

	public void MovePath() {
		if(!e.allowTakeDamage){
			e.allowTakeDamage = true;
		}
		// StartCoroutine runs StartShoot up to its first yield straight away, so canShoot is
		// already true on the next MovePath call and only one volley chain is ever started here.
		if(!canShoot){
			StartCoroutine(StartShoot());
		}
		currentX = transform.position.x;
        iTween.ValueTo(gameObject, iTween.Hash("from", currentX, "to", Random.Range(minX, maxX), "time", 2f, "delay", delayMove, "onupdate", (System.Action<object>)((x) => {
			transform.position = new Vector2((float)x, transform.position.y);
		}), "oncomplete", "MovePath"));
	}

	IEnumerator StartShoot() {
        for (int i = 0; i < guns.Length; i++) {
            TargetDetected(i);
        }
        // Bullets leave one second after the 1 s sweep tweens begin, which is about when the
        // sweeps end.
        Invoke ("shoot",1);
        canShoot = true;

		// Waits in scaled time, then the coroutine restarts itself, so volleys repeat every
		// shootDelay seconds.
		yield return new WaitForSeconds (shootDelay);
		StartCoroutine(StartShoot());

	}
		
	void Update () {
		// Uses the same four health bands as MiniBoss1, but here each band also has its own gun
		// sprite.
		rate = e.health/e.maxHealth;
		if(rate> 0.75f){
			if(sp.sprite!=breakerSprites[0]){
				sp.sprite = breakerSprites[0];
                for (int i = 0; i < guns.Length; i++) {
                    guns[i].GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[0];
                }
			}
		}else if(rate>0.5f && rate<=0.75f){
			if(sp.sprite!=breakerSprites[1]){
				sp.sprite = breakerSprites[1];
                for (int i = 0; i < guns.Length; i++) {
                    guns[i].GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[1];
                }
			}
		}else if(rate>0.25f && rate<=0.5f){
			if(sp.sprite!=breakerSprites[2]){
				sp.sprite = breakerSprites[2];
                for (int i = 0; i < guns.Length; i++) {
                    guns[i].GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[2];
                }
			}
		}else if(rate<=0.25f){
			if(sp.sprite!=breakerSprites[3]){
				sp.sprite = breakerSprites[3];
                for (int i = 0; i < guns.Length; i++) {
                    guns[i].GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[3];
                }
			}
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.tag.Equals("allowshoot")){
			gameObject.tag = "destroyed";
        }
    }

    void TargetDetected(int i) {
        // Euler z comes back in the range 0–360. Values above 180 are shifted down by 360 so the
        // tween starts from a signed angle; for example, 350 becomes -10.
        fr[i] = (guns[i].transform.eulerAngles.z>180) ? guns[i].transform.eulerAngles.z-360 : guns[i].transform.eulerAngles.z;
        // Odd and even guns turn in opposite directions, and revert swaps both directions.
        if (i % 2 != 0) {
            if (!revert) {
                // For example, at z 350 adding 10 gives 360, which is above 180, so the target
                // becomes 0 and the tween runs from -10 to 0.
                to[i] = (guns[i].transform.eulerAngles.z + 10 > 180) ? (guns[i].transform.eulerAngles.z + 10) - 360 : guns[i].transform.eulerAngles.z + 10;
            } else {
                to[i] = (guns[i].transform.eulerAngles.z - 10 > 180) ? (guns[i].transform.eulerAngles.z - 10) - 360 : guns[i].transform.eulerAngles.z - 10;
            }
        } else {
            if (revert) {
                to[i] = (guns[i].transform.eulerAngles.z + 10 > 180) ? (guns[i].transform.eulerAngles.z + 10) - 360 : guns[i].transform.eulerAngles.z + 10;
            } else {
                to[i] = (guns[i].transform.eulerAngles.z - 10 > 180) ? (guns[i].transform.eulerAngles.z - 10) - 360 : guns[i].transform.eulerAngles.z - 10;
            }
        }
        // i is this call's own parameter, so each tween's callback keeps the gun it was started
        // for.
        iTween.ValueTo(gameObject, iTween.Hash("from", fr[i], "to", to[i], "time", 1f, "looptype", iTween.LoopType.none, "onupdate", (System.Action<object>)((newValue) => {  
            guns[i].transform.eulerAngles = new Vector3(0,0,(float)newValue);
        })));
        // revert flips after every two calls, counted across volleys. With two guns that is once
        // per volley, so the sweeps alternate direction.
        n++;
        if (n == 2) {
            n = 0;
            revert = !revert;
        }
    }

	void shoot() {
        for (int i = 0; i < guns.Length; i++) {
            // Each gun fires from its bulletSpawn child along its own rotation. These lookups need
            // children with these exact names.
            bulletList.Add(Instantiate(bulletPrefab, guns[i].transform.FindChild("bulletSpawn").position, guns[i].transform.rotation)as GameObject);
            guns[i].transform.FindChild("FireStack").gameObject.SetActive(true);
        }

		if(AudioManager.instance){
			AudioManager.instance.playBossExplodeSound();
		}	

        // All the flashes are hidden together 0.2 s later.
        Invoke("DisableFireStack", 0.2f);
    }

    void DisableFireStack() {
        for (int i = 0; i < guns.Length; i++) {
            guns[i].transform.FindChild("FireStack").gameObject.SetActive(false);
        }
    }
}
