/*
 * Attacks for the BossLevel6 body, chosen each frame by the boss's mode: in Body mode it fires
 * volleys of left-right bullet pairs, and in BodyMode2 a ring of bullets from the center. When
 * broken it stops shooting, shows the broken sprite and calls bossDestroyed on its parent.
 */
using UnityEngine;

public class BossLevel6Body : MonoBehaviour {

	public Sprite bodyBrokenSprite;

	public Transform bulletSpawnCenter;
	public Transform bulletSpawnLeft;
	public Transform bulletSpawnRight;

	public BossLevel6 bossObject;

	public GameObject bulletPrefabCenter;
	public GameObject bulletPrefabLeftRight;
	
	public bool allowToShoot;

	public float bulletDelay;
	float bulletDelayCount;
	float bulletGroupDelayCount;
	public float groupBulletCount = 4;
	public float bulletGroupDelay = 0.3f;

	// Use this for initialization
	void Start () {
		allowToShoot = false;
	}
	/// <summary>
	/// Runs every frame once bulletDelay has passed, because Update does not reset the main timer
	/// in Body mode. A pair fires every bulletGroupDelay until groupBulletCount reaches 0, and then
	/// the main timer and the count reset: for example, four pairs 0.3 s apart, then a wait of
	/// bulletDelay.
	/// </summary>
	void shoot(){
		bulletGroupDelayCount += Time.deltaTime;
		if(bulletGroupDelayCount >= bulletGroupDelay){
			if(groupBulletCount > 0){
				GameObject bullet = (GameObject)Instantiate(bulletPrefabLeftRight, bulletSpawnRight.position, Quaternion.identity);
				GameObject bullet2 = (GameObject)Instantiate(bulletPrefabLeftRight, bulletSpawnLeft.position, Quaternion.identity);
				groupBulletCount--;
				if(groupBulletCount == 0){
					bulletDelayCount = 0;
					groupBulletCount = 4;
				}
				bulletGroupDelayCount = 0;
			}
		}
	}
	void shootMode2(){
		// The 40 bullets at i*9 degrees cover 0 to 351, a full circle in 9-degree steps.
		for(int i=0; i<40; i++){
			GameObject bullet = (GameObject)Instantiate(bulletPrefabCenter, bulletSpawnCenter.position, Quaternion.AngleAxis(i*9, Vector3.forward));
		}
	}
	public void brokenBody(){
		allowToShoot = false;
		gameObject.tag = "destroyed";
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = bodyBrokenSprite;
		gameObject.transform.parent.gameObject.GetComponent<BossLevel6>().bossDestroyed();
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			bulletDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				if(bossObject.mode == BossLevel6.Mode.Body){
					shoot();
				}else if(bossObject.mode == BossLevel6.Mode.BodyMode2){
					shootMode2();
					bulletDelayCount = 0;
				}
			}
		}
	}
}
