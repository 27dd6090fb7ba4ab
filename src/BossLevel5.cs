/*
 * Runs a three-stage boss fight driven by one position tween: each time a move ends, arrivedPos
 * checks which waypoint in bossMovingPosition the boss reached and acts according to mode. The
 * order is fly-in, then the tail stage bouncing between waypoints 1 and 2, then the left wing at
 * waypoint 3, then the right wing at waypoint 4; the part scripts call changeToLeftWing,
 * changeToRightWing and bossDestroyed as each part breaks. Each frame the health bar shows the
 * three parts' summed health over their summed maximum.
 */
using UnityEngine;

public class BossLevel5 : MonoBehaviour {
	public float bossHealth;
	float bossMaxHealth;
	public GameObject tailObject;
	public GameObject RightWingObject;
	public GameObject LeftWingObject;
	public GameObject bossTurretObject;
	public Vector3[] bossMovingPosition;
	TweenScale bossTweenScale;
	TweenPosition bossTweenPos;

	public enum Mode {FlyIn, Tail, LeftWing, RightWing};
	public Mode mode;
	
	public GameObject explosion;
	
	public SpriteRenderer body;
	public Sprite bodyBroken;

	void Start(){
		bossTweenScale = GetComponent<TweenScale>();
		bossTweenPos = GetComponent<TweenPosition>();
		// The move starts from wherever the boss is placed; reaching waypoint 0 only starts the
		// scale tween, and the fight then waits for prepare.
		goToPos(transform.position, bossMovingPosition[0], 2.0f, 0);
		bossHealth = tailObject.GetComponent<EnemyAttribute>().maxHealth + RightWingObject.GetComponent<EnemyAttribute>().maxHealth + LeftWingObject.GetComponent<EnemyAttribute>().maxHealth;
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
		// Rewinds the tween so every move begins at fromPos; callers pass the current position, so
		// a new move starts where the boss stands, even part way through a move.
		bossTweenPos.ResetToBeginning();
	}

	void arrivedPos(){
		// The else-if chain lets only the first matching waypoint act, and a waypoint reached in a
		// mode it does not handle starts no further move.
		if(transform.position == bossMovingPosition[0]){
			bossTweenScale.enabled = true;
		}else if(transform.position == bossMovingPosition[1]){
			if(mode == Mode.Tail){
				goToPos(transform.position, bossMovingPosition[2], 3.0f, 0);
			}
		}
		else if(transform.position == bossMovingPosition[2]){
			if(mode == Mode.Tail){
				goToPos(transform.position, bossMovingPosition[1], 3.0f, 0);
			}
		}else if(transform.position == bossMovingPosition[3]){
			if(mode == Mode.LeftWing){
				LeftWingObject.GetComponent<BossLevel5LeftWing>().allowToShoot = true;
				LeftWingObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
			}
		}else if(transform.position == bossMovingPosition[4]){
			if(mode == Mode.RightWing){
				RightWingObject.GetComponent<BossLevel5RightWing>().allowToShoot = true;
				RightWingObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
			}
		}else if(transform.position == bossMovingPosition[5]){
			if(mode == Mode.FlyIn){
				bossReady();
			}
		}
	}

	public void changeToLeftWing(){
		mode = Mode.LeftWing;
		goToPos(transform.position, bossMovingPosition[3], 2.0f, 0.5f);
		// The wing's collider is on during the move, but the wing only takes damage and shoots
		// once the boss arrives at waypoint 3.
		LeftWingObject.GetComponent<BoxCollider2D>().enabled = true;
	}

	public void changeToRightWing(){
		mode = Mode.RightWing;
		goToPos(transform.position, bossMovingPosition[4], 2.0f, 0.5f);
		RightWingObject.GetComponent<BoxCollider2D>().enabled = true;
	}

	public void bossDestroyed(){
		bossTurretObject.GetComponent<BossLevel5Turret>().allowToShoot = false;
		explosion.SetActive(true);
		if(body && bodyBroken){
			body.sprite = bodyBroken;
		}
		GameController.instance.winGameWithBoss();
		Destroy(gameObject, 3.0f);
	}

	public void prepare(){
		goToPos(transform.position, bossMovingPosition[5], 1.0f, 0);
	}

	public void bossReady(){
		mode = Mode.Tail;
		tailObject.GetComponent<BossLevel5Tail>().allowToShoot = true;
		tailObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
		tailObject.GetComponent<BoxCollider2D>().enabled = true;
		bossTurretObject.GetComponent<BossLevel5Turret>().allowToShoot = true;
		goToPos(transform.position, bossMovingPosition[1], 2.0f, 0);
	}

	// Update is called once per frame
	void Update () {
		// With part maximums of 100, 150 and 150 the bar runs against 400; with the tail at 0 and
		// both wings full it shows 300/400 = 0.75.
		bossHealth = tailObject.GetComponent<EnemyAttribute>().health + RightWingObject.GetComponent<EnemyAttribute>().health + LeftWingObject.GetComponent<EnemyAttribute>().health;
		GameController.instance.bossHealthUI.fillAmount = bossHealth/ bossMaxHealth;
	}
}
