/*
 * Controls an enemy with one aiming gun. After timeAllowShoot seconds it fires a bullet every
 * shootDelay seconds, and each frame the gun turns smoothly toward the Player-tagged object. Body
 * and gun sprites change with the EnemyAttribute health ratio. MovePath loops random horizontal
 * moves through iTween, and after 19 seconds MoveOutScreen slides the object back to its starting
 * local y and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniBoss1 : MonoBehaviour {
	public Transform bulletSpawn;
	public GameObject bulletPrefab;
    public bool canShoot = false;
    public GameObject fireStack;
    public float timeAllowShoot = 2f;
    public float shootDelay = 1f;
    public float delayMove = 5f;

	float timeCheck = 0f;
	private Vector3 targetDir;
	private Transform target;
	public float rotationZ;
	public float rotateSpeed = 5f;
	public float minX;
	public float maxX;
	float currentX;
	List<GameObject> bulletList;
	public Sprite[] breakerSprites;
	public Sprite[] gunBreakerSprite;
	public GameObject gun;
	SpriteRenderer sp;
	EnemyAttribute e;
	float posYStart;
	float rate;

    void Start (){
		bulletList = new List<GameObject>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
		// Shooting is held off for timeAllowShoot seconds, because Update fires only when canShoot
		// is true.
		Invoke ("StartShoot", timeAllowShoot);
        fireStack.SetActive(false);
        sp = GetComponent<SpriteRenderer>();
        e = GetComponent<EnemyAttribute>();

        // Stored so that MoveOutScreen can return the object to this height.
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

	public void MovePath() {
		currentX = transform.position.x;
        // Float Random.Range picks an x from minX to maxX. The move takes 2 s after a wait of
        // delayMove, and because oncomplete names MovePath, iTween calls it again, so the moves
        // loop.
        iTween.ValueTo(gameObject, iTween.Hash("from", currentX, "to", Random.Range(minX, maxX), "time", 2f, "delay", delayMove, "onupdate", (System.Action<object>)((x) => {
			transform.position = new Vector2((float)x, transform.position.y);
		}), "oncomplete", "MovePath"));
	}

	void StartShoot() {
		canShoot = true;
	}

	void Update () {
		// The health ratio picks one of four body sprites: above 0.75 uses 0, above 0.5 uses 1,
		// above 0.25 uses 2, otherwise 3. The gun has only two stages. For example, 30 of 100
		// health gives 0.3, which selects body sprite 2 and gun sprite 1.
		rate = e.health/e.maxHealth;
		if(rate> 0.75f){
			// Sprites are assigned only when they change, not every frame.
			if(sp.sprite!=breakerSprites[0]){
				sp.sprite = breakerSprites[0];
				gun.GetComponent<SpriteRenderer>().sprite = gunBreakerSprite[0];
			}
		}else if(rate>0.5f && rate<=0.75f){
			if(sp.sprite!=breakerSprites[1]){
				sp.sprite = breakerSprites[1];
				gun.GetComponent<SpriteRenderer>().sprite = gunBreakerSprite[0];
			}
		}else if(rate>0.25f && rate<=0.5f){
			if(sp.sprite!=breakerSprites[2]){
				sp.sprite = breakerSprites[2];
				gun.GetComponent<SpriteRenderer>().sprite = gunBreakerSprite[1];
			}
		}else if(rate<=0.25f){
			if(sp.sprite!=breakerSprites[3]){
				sp.sprite = breakerSprites[3];
				gun.GetComponent<SpriteRenderer>().sprite = gunBreakerSprite[1];
			}
		}

        if (canShoot && Time.time >= timeCheck) {
            // Sets the next allowed shot time; with shootDelay at 1, a shot at 3.0 s allows the
            // next one at 4.0 s or later.
            timeCheck = Time.time + shootDelay;
            shoot();
        }
		TargetDetected();
	}

    void OnTriggerExit2D(Collider2D other){
        if (other.tag.Equals("allowshoot")){
			// The object is retagged once it leaves the allowshoot trigger area.
			gameObject.tag = "destroyed";
        }
    }

	void TargetDetected()
	{
		targetDir = target.position - transform.position;
		// The angle to the player is in degrees, and the gun targets that angle plus 90. A player
		// straight below gives -90, so the gun's target rotation is 0.
		this.rotationZ = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
		// Lerping by rotateSpeed times deltaTime each frame eases the gun toward the target
		// instead of snapping to it.
		gun.transform.rotation = Quaternion.Lerp (gun.transform.rotation, Quaternion.AngleAxis (this.rotationZ+90, Vector3.forward), rotateSpeed * Time.deltaTime);
	}

	void shoot() {

		if(AudioManager.instance){
			AudioManager.instance.playBossExplodeSound();
		}		
		// Each bullet takes the gun's current rotation and is kept in bulletList.
		bulletList.Add(Instantiate(bulletPrefab, bulletSpawn.position, gun.transform.rotation)as GameObject);
        fireStack.SetActive(true);
        // The muzzle flash stays visible for 0.2 s.
        Invoke("DisableFireStack", 0.2f);
    }

    void DisableFireStack() {
        fireStack.SetActive(false);
    }
}
