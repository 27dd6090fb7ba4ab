/*
 * Runs a two-part boss, tail and body, each with its own EnemyAttribute and shooting script,
 * through a chain of tween legs like the other bosses. It flies to waypoint 0, and moveToReadyPos
 * then takes it to waypoint 1, where arriving in FlyIn mode calls bossReady. The tail phase swings
 * between waypoints 2 and 3 until the tail breaks and calls changeToBody, which returns the boss
 * to waypoint 1 and arms the body there. Breaking the body calls bossDestroyed, and Update feeds
 * the two parts' combined health to the boss health bar.
 */
using UnityEngine;

public class BossLevel4 : MonoBehaviour {

    public enum Mode {
        FlyIn,
        Tail,
        Body
    }

    public float bossHealth;
    private float bossMaxHealth;

    public GameObject tailObject;
    public GameObject bodyObject;


    public Vector3[] bossMovingPosition;

    private TweenScale bossTweenScale;
    private TweenPosition bossTweenPos;
    /// <summary>
    /// FlyIn is the enum default, so unless the inspector sets another value, the first arrival at
    /// waypoint 1 starts the tail phase.
    /// </summary>
    public Mode mode;

    public GameObject explosion;
    public GameObject jetLeft;
    public GameObject jetRight;

    void Start() {
        this.bossTweenScale = this.GetComponent<TweenScale>();
        this.bossTweenPos = this.GetComponent<TweenPosition>();
        goToPos(this.transform.position, this.bossMovingPosition[0], 2f, 0);
        this.bossHealth = 
            this.tailObject.GetComponent<EnemyAttribute>().maxHealth +
            this.bodyObject.GetComponent<EnemyAttribute>().maxHealth;
        this.bossMaxHealth = this.bossHealth;
    }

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

    void arrivedPos() {
        if (this.transform.position == this.bossMovingPosition[0]) {
            this.bossTweenScale.enabled = true;
        }
        else if (this.transform.position == this.bossMovingPosition[1]) {
            if (this.mode == Mode.FlyIn) {
                bossReady();
            }
            else if (this.mode == Mode.Body) {
                this.bodyObject.GetComponent<BossLevel4Body>().allowToShoot = true;
                this.bodyObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
            }
        }
        else if (this.transform.position == this.bossMovingPosition[2]) {
            //tail
            if (this.mode == Mode.Tail) {
                goToPos(this.transform.position, this.bossMovingPosition[3], 2, 0);
            }

        }
        else if (this.transform.position == this.bossMovingPosition[3]) {
            if (this.mode == Mode.Tail) {
                goToPos(this.transform.position, this.bossMovingPosition[2], 2, 0);
            }
        }
    }

    public void bossDestroyed() {
        this.explosion.SetActive(true);
        // The jets are switched off only when both references are set; the object is removed three
        // seconds after the win call.
        if (this.jetLeft && this.jetRight) {
            this.jetLeft.SetActive(false);
            this.jetRight.SetActive(false);
        }
        GameController.instance.winGameWithBoss();
        Destroy(this.gameObject, 3);
    }

    public void changeToBody() {
        this.mode = Mode.Body;
        goToPos(this.transform.position, this.bossMovingPosition[1], 2f, 0.5f);
    }

    public void moveToReadyPos() {
        goToPos(this.transform.position, this.bossMovingPosition[1], 1, 0);
    }

    public void bossReady() {
        this.mode = Mode.Tail;
        this.tailObject.GetComponent<BossLevel4Tail>().allowToShoot = true;
        this.tailObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
        goToPos(this.transform.position, this.bossMovingPosition[2], 2, 0);
    }



    void Update() {
        // Example: tail and body at 100 maxHealth each give 200; with 50 left in total the bar
        // shows 0.25.
        this.bossHealth = this.tailObject.GetComponent<EnemyAttribute>().health + this.bodyObject.GetComponent<EnemyAttribute>().health;
        GameController.instance.bossHealthUI.fillAmount = this.bossHealth / this.bossMaxHealth;
    }
}
