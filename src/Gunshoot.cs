/*
 * Runs a boss turret that, while allowToShoot is set, either eases its aim toward the player or
 * sweeps back and forth, and fires every bulletDelay seconds. Each shot spawns bullets from the
 * configured spawn points, or a full ring when multiShoot is set. It then switches to the shooting
 * sprites and schedules RestoreStatus to switch back halfway to the next shot. destroyed stops
 * firing, shows the broken sprites and reports to whichever boss script the parentBoss object
 * carries.
 */
using UnityEngine;

public class Gunshoot : MonoBehaviour
{
	public Sprite brokenGun;
	public SpriteRenderer brokenGunMore;
	public Sprite brokenGunSpriteMore;
	public Sprite whenShoot;
	public Sprite whenNoShoot;

	public Sprite whenShootMore;
	public Sprite whenNoShootMore;

	public SpriteRenderer currentSprite;
	public SpriteRenderer whenShootObject;
	Transform target;
	Vector3 targetDir;	

	public GameObject parentBoss;
	public float rotateSpeed;

	public GameObject bulletPrefab;
	public Transform bulletSpawn;
	public Transform bulletSpawn2;
	public Transform[] bulletSpawnGroup;
	public GameObject bulletPrefabGroup;
	public float bulletDelay;
	float bulletDelayCount;
	public bool allowToShoot;
	public bool isDestroyed;
	public bool multiShoot;
	public bool revertRotate;
	public bool allowHideSpriteWhenBroken=true;
	public bool canRotateWithTarget=true;
	public float directRotate=1f;
	public bool canRotationGun = true;
	void Start ()
	{
		currentSprite = GetComponent<SpriteRenderer> ();

		// revertRotate only sets which way the sweep starts turning.
		if (!revertRotate) {
			directRotate = 1f;
		} else {
			directRotate = -1f;
		}
	}

	void Update ()
	{
		
		if (allowToShoot) {
			
			if (this.canRotationGun) {
				if (this.canRotateWithTarget) {
					// The player is looked up on the first aiming frame and kept afterwards.
					if (target == null) {
						target = GameObject.FindGameObjectWithTag ("Player").transform;
					}
					targetDir = target.position - transform.position;
					float rotationZ = Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg;
					transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.AngleAxis (rotationZ + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
				} else {					
					// Sweep limits: reaching 45 to 90 degrees turns it negative and 180 to 315
					// turns it positive, so at 20 degrees per second the gun swings between about
					// 45 and 315, that is -45, through 0.
					if (transform.rotation.eulerAngles.z >= 45 && transform.rotation.eulerAngles.z <= 90) {
						directRotate = -1f;
					}
					else if (transform.rotation.eulerAngles.z <= 315 && transform.rotation.eulerAngles.z >= 180) {
						directRotate = 1f;
					}

					transform.RotateAround (transform.position, Vector3.forward, directRotate * 20 * Time.deltaTime);
				}
			}
			bulletDelayCount += Time.deltaTime;
			if (bulletDelayCount >= bulletDelay) {
				if (!multiShoot) {
					shoot ();
				} else {
					multiShootActive ();
				}
				// Resetting to zero drops any overshoot, e.g. with bulletDelay 0.5 a count of 0.51
				// loses 0.01 seconds, so shots drift slightly later than the set rate.
				bulletDelayCount = 0;
			}
		}
	}

	void shoot ()
	{
		if (bulletSpawn) {
			GameObject clone = Instantiate (bulletPrefab, bulletSpawn.position, bulletSpawn.transform.rotation) as GameObject;
		}
		if (bulletSpawn2) {
			GameObject clone = Instantiate (bulletPrefab, bulletSpawn2.position, bulletSpawn2.transform.rotation) as GameObject;
		}
		if (bulletSpawnGroup.Length>0 && bulletPrefabGroup) {
			for (int i = 0; i < bulletSpawnGroup.Length; i++) {
				GameObject clone = Instantiate (bulletPrefabGroup, bulletSpawnGroup [i].position, bulletSpawnGroup [i].transform.rotation) as GameObject;
			}
		}
		ChangeStatusShoot ();
	}

	void ChangeStatusShoot ()
	{	
		if (currentSprite && whenShoot) {
			currentSprite.sprite = whenShoot;
		}
		if (brokenGunMore && whenShootMore) {
			brokenGunMore.sprite = whenShootMore;
		}
		if (whenShootObject) {
			whenShootObject.enabled = true;
		}
		// Shot sprites last half the delay, e.g. 0.25 seconds for bulletDelay 0.5.
		Invoke ("RestoreStatus", bulletDelay/2);
	}

	void RestoreStatus ()
	{
		if (currentSprite && whenNoShoot) {
			currentSprite.sprite = whenNoShoot;
		}
		if (brokenGunMore && whenNoShootMore) {
			brokenGunMore.sprite = whenNoShootMore;
		}
		if (whenShootObject) {
			whenShootObject.enabled = false;
		}
	}
	void multiShootActive(){
		// 40 bullets in 9 degree steps cover a full 360 degree ring from bulletSpawn, at fixed
		// world angles that ignore the gun's aim.
		for (int i = 0; i < 40; i++) {
			GameObject clone = Instantiate (bulletPrefab, bulletSpawn.position, Quaternion.AngleAxis (9*i, Vector3.forward)) as GameObject;
		}
		ChangeStatusShoot ();
	}
	public void ChangeSprite30(){
		// After this, every RestoreStatus shows the broken sprites as the idle look.
		whenNoShoot = brokenGun;
		whenNoShootMore = brokenGunSpriteMore;
	}

	public void destroyed ()
	{
		allowToShoot = false;
		this.gameObject.tag = "destroyed";
		if (allowHideSpriteWhenBroken) {
			this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		} else {
			this.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		}
		if (this.gameObject.GetComponent<Collider2D> () != null) {
			this.gameObject.GetComponent<Collider2D> ().enabled = false;
		}
		this.gameObject.GetComponent<SpriteRenderer> ().sprite = brokenGun;
		if (brokenGunSpriteMore && brokenGunMore) {
			brokenGunMore.sprite = brokenGunSpriteMore;
		}
		isDestroyed = true;
		// A RestoreStatus still pending from the last shot then shows the broken sprites too.
		ChangeSprite30 ();
		// Only the first of the three boss components found on parentBoss is notified.
		if (this.parentBoss.GetComponent<BossLevel10> () != null) {
			this.parentBoss.GetComponent<BossLevel10> ().checkBossDestroyed ();
		} else if (this.parentBoss.GetComponent<BossLevel10X> () != null) {
			this.parentBoss.GetComponent<BossLevel10X> ().checkBossDestroyed ();
		} else if (this.parentBoss.GetComponent<Boat> () != null) {
			this.parentBoss.GetComponent<Boat> ().bossDestroyed ();
		}
	}
}
