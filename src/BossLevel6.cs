/*
 * Controls a single-body boss with two turrets: it flies in to waypoint 0, waits for
 * moveToReadyPos, and on reaching waypoint 1 in FlyIn mode arms the body and both turrets. The bar
 * tracks the body's health alone. At half health mode switches from Body to BodyMode2, which
 * BossLevel6Body reads to change its attack, and BossLevel6Body calls bossDestroyed when it
 * breaks.
 */
using UnityEngine;

public class BossLevel6 : MonoBehaviour {

	public float bossHealth;
	float bossMaxHealth;
	public GameObject bodyObject;
	public GameObject turret1Object;
	public GameObject turret2Object;
	public Vector3[] bossMovingPosition;
	TweenScale bossTweenScale;
	TweenPosition bossTweenPos;

	public enum Mode {FlyIn, Body, BodyMode2};
	public Mode mode;

	public GameObject explosion;

	void Start(){
		bossTweenScale = GetComponent<TweenScale>();
		bossTweenPos = GetComponent<TweenPosition>();
		// The first move starts from the tween's own configured from position, not from where the
		// boss is placed.
		goToPos(bossTweenPos.from, bossMovingPosition[0], 2.0f, 0);
		bossHealth = bodyObject.GetComponent<EnemyAttribute>().maxHealth;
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
			bossTweenScale.enabled = true;
		}else if(transform.position == bossMovingPosition[1]){
			if(mode == Mode.FlyIn){
				bossReady();
			}
		}
	}

	public void bossDestroyed(){
		turret1Object.GetComponent<BossLevel5Turret>().allowToShoot = false;
		turret2Object.GetComponent<BossLevel5Turret>().allowToShoot = false;
		explosion.SetActive(true);
		GameController.instance.winGameWithBoss();
		Destroy(gameObject, 3.0f);
	}

	public void changeToBodyMode2(){
		mode = Mode.BodyMode2;
	}

	public void moveToReadyPos(){
		goToPos(transform.position, bossMovingPosition[1], 1.0f, 0);
	}

	public void bossReady(){
		mode = Mode.Body;
		bodyObject.GetComponent<BossLevel6Body>().allowToShoot = true;
		bodyObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
		turret1Object.GetComponent<BossLevel5Turret>().allowToShoot = true;
		turret2Object.GetComponent<BossLevel5Turret>().allowToShoot = true;
	}

	// Update is called once per frame
	void Update () {
		bossHealth = bodyObject.GetComponent<EnemyAttribute>().health;
		// Checking for Body mode makes the switch one-way; with a maximum of 200 it happens once
		// health is 100 or less.
		if(bossHealth <= bossMaxHealth/2 && mode == Mode.Body){
			changeToBodyMode2();
		}
		GameController.instance.bossHealthUI.fillAmount = bossHealth/ bossMaxHealth;
	}
}
