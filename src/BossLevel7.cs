/*
 * Controls a boss made of several gun turrets plus a laser fired from the body. After flying in to
 * waypoint 0 it arms every gun and starts its own laser timer. The bar shows the summed gun
 * health, and once that falls to half or below every gun also fires rockets. Each gun calls
 * checkBossDestroyed when it breaks, and the fight ends only when all of them report destroyed.
 */
using UnityEngine;

public class BossLevel7 : MonoBehaviour {
	public Transform lazerSpawn;
	public GameObject lazerPrefab;

	public float bossHealth;
	float bossMaxHealth;
	public GameObject[] gunObjects;
	public Vector3[] bossMovingPosition;
	TweenScale bossTweenScale;
	TweenPosition bossTweenPos;

	public enum Mode {FlyIn, Body};
	public Mode mode;

	public GameObject explosion;

	public float bulletDelay;
	float bulletDelayCount;
	public bool allowToShoot;

	public bool allowShootRocket;

	void Start(){
		allowShootRocket = false;
		bossTweenScale = GetComponent<TweenScale>();
		bossTweenPos = GetComponent<TweenPosition>();
		goToPos(bossTweenPos.from, bossMovingPosition[0], 2.0f, 0);
		for(int i = 0; i < gunObjects.Length; i++){
			// This sums current health, not maxHealth, so the bar's full value is whatever the
			// guns hold at start.
			bossHealth += gunObjects[i].GetComponent<EnemyAttribute>().health;
		}
		bossMaxHealth = bossHealth;
	}
	void goToPos(Vector3 fromPos, Vector3 toPos, float duration, float delay){
		bossTweenPos.from = fromPos;
		bossTweenPos.to = toPos;
		bossTweenPos.AddOnFinished(arrivedPos);
		bossTweenPos.delay = delay;
		bossTweenPos.duration = duration;
		bossTweenPos.PlayForward();
		bossTweenPos.enabled = true;
		bossTweenPos.ResetToBeginning();
	}

	void arrivedPos(){
		if(transform.position == bossMovingPosition[0]){
			bossReady();
		}
	}

	public void checkBossDestroyed(){
		for(int i=0; i<gunObjects.Length; i++){
			// Returns at the first gun still standing, so bossDestroyed runs only after every
			// gun's isDestroyed is true.
			if(gunObjects[i].GetComponent<BossLevel7Turret>().isDestroyed == false){
				return;
			}
		}
		bossDestroyed();
	}

	public void bossDestroyed(){
		allowToShoot = false;
		explosion.SetActive(true);
		GameController.instance.winGameWithBoss();
		Destroy(gameObject, 3.0f);
	}

	public void bossReady(){
		mode = Mode.Body;
		allowToShoot = true;
		for(int i=0; i<gunObjects.Length; i++){
			gunObjects[i].GetComponent<CircleCollider2D>().enabled = true;
			gunObjects[i].GetComponent<EnemyAttribute>().allowTakeDamage = true;
			gunObjects[i].GetComponent<BossLevel7Turret>().allowToShoot = true;
		}
	}
	void shoot(){
		GameObject lazer = (GameObject)Instantiate(lazerPrefab, lazerSpawn.position, Quaternion.identity);
	}
	// Update is called once per frame
	void Update () {
		bossHealth = 0;
		for(int i = 0; i < gunObjects.Length; i++){
			bossHealth += gunObjects[i].GetComponent<EnemyAttribute>().health;
		}
		GameController.instance.bossHealthUI.fillAmount = bossHealth/ bossMaxHealth;
		// Nothing clears this flag, so rockets stay on; with three guns of 100 each they start
		// once the sum drops to 150.
		if((bossHealth /bossMaxHealth) <= 0.5f){
			allowShootRocket = true;
		}
		if(allowToShoot){
			bulletDelayCount += Time.deltaTime;
			if(bulletDelayCount >= bulletDelay){
				shoot();
				bulletDelayCount = 0;
			}
		}
	}
}
