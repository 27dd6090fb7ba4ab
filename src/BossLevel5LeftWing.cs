/*
 * Fires two rockets, each turned -20 degrees about z, every bulletDelay seconds while allowToShoot
 * is on; when broken it swaps in the broken sprite, stops collisions and tells the parent
 * BossLevel5 to move on to the right wing.
 */
using UnityEngine;

public class BossLevel5LeftWing : MonoBehaviour {

	public Sprite wingBrokenSprite;

	public Transform rocketSpawn;
	public Transform rocketSpawn2;

	public float bulletDelay;
	float bulletDelayCount;
	public GameObject rocketPrefab;

	public bool allowToShoot;

	public GameObject canhQuat;

	// Use this for initialization
	void Start () {
		// Stays silent until the boss enables it on reaching the left-wing waypoint.
		allowToShoot = false;
	}
	void shoot(){
		GameObject rocket = (GameObject)Instantiate(rocketPrefab, rocketSpawn.position, Quaternion.Euler(new Vector3(0,0,-20)));
		GameObject rocket2 = (GameObject)Instantiate(rocketPrefab, rocketSpawn2.position, Quaternion.Euler(new Vector3(0,0,-20)));
	}
	public void brokenWing(){
		allowToShoot = false;
		gameObject.tag = "destroyed";
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = wingBrokenSprite;
		gameObject.transform.parent.gameObject.GetComponent<BossLevel5>().changeToRightWing();
		
		if(canhQuat){
			canhQuat.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
		if(allowToShoot){
			bulletDelayCount += Time.deltaTime;
			// The reset drops any time past bulletDelay, so a delay of 1.5 at a steady 60 fps
			// fires about every 90 frames.
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
		}
	}
}
