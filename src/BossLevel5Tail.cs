/*
 * Fires one unrotated bullet every bulletDelay seconds while allowed. When broken it shows its
 * broken sprite, drops out of collisions and calls changeToLeftWing on the parent BossLevel5,
 * which ends the tail stage.
 */
using UnityEngine;

public class BossLevel5Tail : MonoBehaviour {

	public Sprite tailBrokenSprite;

	public Transform bulletSpawn;

	public float bulletDelay;
	float bulletDelayCount;
	public GameObject bulletPrefab;

	public bool allowToShoot;

	// Use this for initialization
	void Start () {
		allowToShoot = false;
	}
	void shoot(){
		GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
	}
	public void brokenTail(){
		allowToShoot = false;
		gameObject.tag = "destroyed";
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = tailBrokenSprite;
		// This call requires the tail to be a direct child of the object that holds BossLevel5.
		gameObject.transform.parent.gameObject.GetComponent<BossLevel5>().changeToLeftWing();
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			bulletDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
		}
	}
}
