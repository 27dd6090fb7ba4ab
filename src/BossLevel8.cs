/*
 * Controls a single-body boss: it flies in to waypoint 0, waits for moveToReadyPos, and on
 * reaching waypoint 1 in FlyIn mode arms the body, then patrols back and forth between waypoints 2
 * and 3. The health bar follows the body alone, and mode switches to BodyMode2 at half health.
 * BossLevel8Body calls bossDestroyed when the body is disabled.
 */
using UnityEngine;

public class BossLevel8 : MonoBehaviour {
	public float bossHealth;
	float bossMaxHealth;
	public GameObject bodyObject;
	public Vector3[] bossMovingPosition;
	TweenScale bossTweenScale;
	TweenPosition bossTweenPos;

	public enum Mode {FlyIn, Body, BodyMode2};
	public Mode mode;

	public GameObject explosion;

	void Start(){
		bossTweenScale = GetComponent<TweenScale>();
		bossTweenPos = GetComponent<TweenPosition>();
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
		}else if(transform.position == bossMovingPosition[2]){
			// The patrol legs check no mode, so the boss keeps moving between 2 and 3 in both body
			// modes and after bossDestroyed, until the object is removed 3 seconds later.
			goToPos(transform.position, bossMovingPosition[3], 2.0f, 0);
		}else if(transform.position == bossMovingPosition[3]){
			goToPos(transform.position, bossMovingPosition[2], 2.0f, 0);
		}
	}

	public void bossDestroyed(){
		gameObject.tag = "destroyed";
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
		bodyObject.GetComponent<BoxCollider2D>().enabled = true;
		bodyObject.GetComponent<BossLevel8Body>().allowToShoot = true;
		bodyObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
		goToPos(transform.position, bossMovingPosition[2], 2.0f, 0);
	}

	// Update is called once per frame
	void Update () {
		bossHealth = bodyObject.GetComponent<EnemyAttribute>().health;
		// The switch is one-way: with a maximum of 300 it happens at 150 or less.
		if(bossHealth <= bossMaxHealth/2 && mode == Mode.Body){
			changeToBodyMode2();
		}
		GameController.instance.bossHealthUI.fillAmount = bossHealth/ bossMaxHealth;
	}
}
