/*
 * Gives the same timed rocket fire as the left wing but from four spawn points, each rocket turned
 * -20 degrees about z. Breaking this wing is the last stage, so it calls BossLevel5.bossDestroyed
 * rather than handing on to another part.
 */
using UnityEngine;

public class BossLevel5RightWing : MonoBehaviour {

	public Sprite wingBrokenSprite;

	public Transform rocketSpawn;
	public Transform rocketSpawn2;
	public Transform rocketSpawn3;
	public Transform rocketSpawn4;

	public float bulletDelay;
	float bulletDelayCount;
	public GameObject rocketPrefab;

	public bool allowToShoot;
	
	public GameObject canhQuat;

	// Use this for initialization
	void Start () {
		allowToShoot = false;
	}
	void shoot(){
		GameObject rocket = (GameObject)Instantiate(rocketPrefab, rocketSpawn.position, Quaternion.Euler(new Vector3(0,0,-20)));
		GameObject rocket2 = (GameObject)Instantiate(rocketPrefab, rocketSpawn2.position, Quaternion.Euler(new Vector3(0,0,-20)));
		GameObject rocket3 = (GameObject)Instantiate(rocketPrefab, rocketSpawn3.position, Quaternion.Euler(new Vector3(0,0,-20)));
		GameObject rocket4 = (GameObject)Instantiate(rocketPrefab, rocketSpawn4.position, Quaternion.Euler(new Vector3(0,0,-20)));
	}
	public void brokenWing(){
		allowToShoot = false;
		gameObject.tag = "destroyed";
		// The renderer is switched on before the broken sprite is assigned, so the wreck stays
		// visible.
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = wingBrokenSprite;
		// Found through transform.parent, so the wing must be a direct child of the BossLevel5
		// object.
		gameObject.transform.parent.gameObject.GetComponent<BossLevel5>().bossDestroyed();
		
		// canhQuat is optional; when it is set, it is hidden once the wing breaks.
		if(canhQuat){
			canhQuat.SetActive(false);
		}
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
