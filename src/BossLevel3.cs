/*
 * Coordinates a boss made of three parts, tail, left wing and right wing, each with its own
 * EnemyAttribute and shooting script. The boss flies in to waypoint 0, and after bossReady the
 * parts are fought in a fixed order: the tail while the boss swings between waypoints 1 and 2,
 * then the left wing at waypoint 3, then the right wing at waypoint 4. Each part's break handler
 * calls the next phase method here, and arrivedPos only switches a part on when the boss reaches
 * that part's waypoint. Update adds up the parts' health for the boss health bar.
 */
using UnityEngine;

public class BossLevel3 : MonoBehaviour {

    public enum Mode {
        FlyIn,
        Tail,
        LeftWing,
        RightWing
    }

    /// <summary>
    /// Current health of the three parts added together, recomputed every frame; bossMaxHealth is
    /// the sum of their maxHealth, taken once in Start.
    /// </summary>
    public float bossHealth;
    private float bossMaxHealth;

    public GameObject tailObject;
    public GameObject RightWingObject;
    public GameObject LeftWingObject;

    public Vector3[] bossMovingPosition;

    private TweenScale bossTweenScale;
    private TweenPosition bossTweenPos;
    public Mode mode;

    public GameObject explosion;
    public SpriteRenderer body;
    public Sprite bodyBroken;

    void Start() {
        this.bossTweenScale = this.GetComponent<TweenScale>();
        this.bossTweenPos = this.GetComponent<TweenPosition>();
        goToPos(this.transform.position, this.bossMovingPosition[0], 2f, 0);
        this.bossHealth = this.tailObject.GetComponent<EnemyAttribute>().maxHealth + this.RightWingObject.GetComponent<EnemyAttribute>().maxHealth + this.LeftWingObject.GetComponent<EnemyAttribute>().maxHealth;
        this.bossMaxHealth = this.bossHealth;
    }

    /// <summary>
    /// Same leg setup as BossLevel2: arrivedPos is the finish callback, and the reset restarts the
    /// leg at fromPos with its delay counted from this call.
    /// </summary>
    void goToPos(Vector3 fromPos, Vector3 toPos, float duration, float delay) {
        this.bossTweenPos.from = fromPos;
        this.bossTweenPos.to = toPos;
        this.bossTweenPos.AddOnFinished(arrivedPos);
        this.bossTweenPos.delay = delay;
        this.bossTweenPos.duration = duration;
        this.bossTweenPos.PlayForward();
        this.bossTweenPos.enabled = true;
        this.bossTweenPos.ResetToBeginning();
    }

    /// <summary>
    /// Waypoints 1 and 2 ping-pong only in Tail mode; once a phase method starts a new leg, the
    /// swing stops.
    /// </summary>
    void arrivedPos() {
        if (this.transform.position == this.bossMovingPosition[0]) {
            this.bossTweenScale.enabled = true;
        }
        else if (this.transform.position == this.bossMovingPosition[1]) {
            //tail
            if (this.mode == Mode.Tail) {
                goToPos(this.transform.position, this.bossMovingPosition[2], 2, 0);
            }
            
        }
        else if (this.transform.position == this.bossMovingPosition[2]) {
            if (this.mode == Mode.Tail) {
                goToPos(this.transform.position, this.bossMovingPosition[1], 2, 0);
            }
        }
        else if (this.transform.position == this.bossMovingPosition[3]) {
            if (this.mode == Mode.LeftWing) {
                this.LeftWingObject.GetComponent<BossLevel3LeftWing>().allowToShoot = true;
                this.LeftWingObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
            }
        }
        else if (this.transform.position == this.bossMovingPosition[4]) {
            if (this.mode == Mode.RightWing) {
                this.RightWingObject.GetComponent<BossLevel3RightWing>().allowToShoot = true;
                this.RightWingObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
            }
        }
    }

    /// <summary>
    /// The tail loses damage here, but the left wing only gains it on arrival at waypoint 3, so no
    /// part can be hurt during the delay and the move.
    /// </summary>
    public void changeToLeftWing() {
        this.mode = Mode.LeftWing;
        goToPos(this.transform.position, this.bossMovingPosition[3], 2f, 0.5f);
        this.tailObject.GetComponent<EnemyAttribute>().allowTakeDamage = false;
    }
    public void changeToRightWing() {
        this.mode = Mode.RightWing;
        goToPos(this.transform.position, this.bossMovingPosition[4], 2f, 0.5f);
        this.LeftWingObject.GetComponent<EnemyAttribute>().allowTakeDamage = false;
    }
    public void bossDestroyed() {
        this.explosion.SetActive(true);
        if(body && bodyBroken) {
            body.sprite = bodyBroken;
        }
        GameController.instance.winGameWithBoss();
        Destroy(this.gameObject, 3);
    }

    public void bossReady() {
        this.mode = Mode.Tail;
        this.tailObject.GetComponent<BossLevel3Tail>().allowToShoot = true;
        this.tailObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
        goToPos(this.transform.position, this.bossMovingPosition[1], 2, 0);
    }



    /// <summary>
    /// Example: three parts at 100 maxHealth give 300; with 150 left in total the bar fills to 0.5.
    /// </summary>
    void Update() {
        this.bossHealth = this.tailObject.GetComponent<EnemyAttribute>().health + this.RightWingObject.GetComponent<EnemyAttribute>().health + this.LeftWingObject.GetComponent<EnemyAttribute>().health;
        GameController.instance.bossHealthUI.fillAmount = this.bossHealth / this.bossMaxHealth;
    }
}
