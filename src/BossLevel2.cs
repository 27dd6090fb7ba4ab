/*
 * Drives a two-phase boss along the bossMovingPosition waypoints. Each move is one TweenPosition
 * leg, and arrivedPos runs when a leg ends and picks the next one by matching the current position
 * against the array. Start flies the boss in through waypoints 0, 1 and 2 with damage off. Calling
 * bossReady turns damage and shooting on and sends it to waypoint 3, where the patrol loop begins.
 * Each frame Update fires attacks by mode, switches from Mode1 to Mode2 once health falls below
 * half, copies health into the shared boss health bar and runs the death sequence when health
 * reaches zero. Ammo counters refilled at each patrol waypoint cap how much fires per stop.
 */
using UnityEngine;

public class BossLevel2 : MonoBehaviour {

    public enum Mode {
        Mode1,
        Mode2
    }

    /// <summary>
    /// Attack phase; within this class only changeMode changes it, and only from Mode1 to Mode2.
    /// </summary>
    public Mode mode;

    private float bulletForwardDelay = 0.05f;
    /// <summary>
    /// Forward bullets left for the current stop; each shot uses two and arrivedPos refills it to
    /// 16, so one stop gives eight pairs.
    /// </summary>
    public int bulletCount = 16;

    private float lazerForwardDelay = 0.2f;
    /// <summary>
    /// Lasers left for the current stop in Mode2; each shot uses one and arrivedPos refills it to
    /// 3.
    /// </summary>
    public int lazerCount= 3;
    public int lazerSpeed = 250;

    public float centerBulletGroupDelay = 4f;
    /// <summary>
    /// Rings still to fire in the current burst; shootGroupBullets counts it down and sets it back
    /// to 3 after the last ring.
    /// </summary>
    public float numberOfCenterBullet = 3f;
    public float centerBulletDelay = 0.5f;

    /// <summary>
    /// Indices used: 0 start, 1 and 2 intro, 3 to 5 patrol; at least six entries are needed because
    /// index 5 is read.
    /// </summary>
    public Vector3[] bossMovingPosition;
    
    public Transform bossBulletLeftSpawn;
    public Transform bossBulletRightSpawn;
    public Transform bossLazerSpawn;
    public Transform bulletSpawnCenter;

    public GameObject bulletPrefab;
    public GameObject centerBulletPrefab;
    public GameObject lazerPrefab;
    public GameObject turretLeftPrefab;
    public GameObject turretRightPrefab;

    public GameObject bossLeftGun;
    public GameObject bossRightGun;
    public GameObject bossLeftGunBroken;
    public GameObject bossRightGunBroken;
    private GameObject turretLeft;
    private GameObject turretRight;

    private bool allowToShoot;
    private EnemyAttribute attribute;

    private float bulletForwardDelayCount;
    private float lazerForwardDelayCount;

    private TweenScale bossTweenScale;
    private TweenPosition bossTweenPos;

    private float centerBulletGroupDelayCount;
    private float centerBulletDelayCount;

    void Start() {
        this.allowToShoot = false;
        this.attribute = this.GetComponent<EnemyAttribute>();
        this.transform.position = this.bossMovingPosition[0];
        this.bossTweenScale = this.GetComponent<TweenScale>();
        this.bossTweenPos = this.GetComponent<TweenPosition>();
        // Damage stays off through the whole intro and is only turned on by bossReady.
        this.GetComponent<EnemyAttribute>().allowTakeDamage = false;
        goToPos(this.transform.position, this.bossMovingPosition[1], 2, 0);
    }

    /// <summary>
    /// Turns on shooting and damage and sends the boss to waypoint 3 over one second; arriving
    /// there starts the patrol loop in arrivedPos.
    /// </summary>
    public void bossReady() {
        this.allowToShoot = true;
        this.GetComponent<EnemyAttribute>().allowTakeDamage = true;
        goToPos(this.transform.position, this.bossMovingPosition[3], 1, 0);
    }

    /// <summary>
    /// Retargets the one shared TweenPosition for a single leg and registers arrivedPos as its
    /// finish callback; ResetToBeginning comes last so the leg restarts at fromPos and its delay
    /// counts from this call.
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
    /// Chooses the next step by exact waypoint match, so it relies on each leg ending on its
    /// target; a position that matches none ends the chain. Mode1 bounces between 3 and 4, Mode2
    /// loops 3, 5, 4, 3, and each patrol arrival refills ammo for the stop just reached.
    /// </summary>
    void arrivedPos() {
        if (this.transform.position == this.bossMovingPosition[1]) {
            // The scale tween starts at waypoint 1 and the intro continues to waypoint 2.
            this.bossTweenScale.enabled = true;
            goToPos(this.transform.position, this.bossMovingPosition[2], 2, 0);
        }
        else if (this.transform.position == this.bossMovingPosition[2]) {
            // The intro ends here with the guns shown; nothing moves again until bossReady is
            // called.
            this.bossLeftGun.SetActive(true);
            this.bossRightGun.SetActive(true);
        }
        else if (this.transform.position == this.bossMovingPosition[3]) {
            if (this.mode == Mode.Mode1) {
                moveLeft();
                this.bulletCount = 16;
            }
            else {
                this.lazerCount = 3;
                moveBack();
            }
        }
        else if (this.transform.position == this.bossMovingPosition[4]) {
            moveRight();
            if (this.mode == Mode.Mode1) {
                this.bulletCount = 16;
            }
            else {
                this.lazerCount = 3;
            }
        }
        else if (this.transform.position == this.bossMovingPosition[5]) {
            moveLeft();
            if (this.mode == Mode.Mode1) {
                this.bulletCount = 16;
            }
            else {
                this.lazerCount = 3;
            }
        }
    }

    /// <summary>
    /// The one-second delay on these patrol legs is the time the boss stays on the waypoint, which
    /// is when Update's position check lets forward bullets fire.
    /// </summary>
    void moveLeft() {
        goToPos(this.transform.position, this.bossMovingPosition[4], 2f, 1f);
    }

    void moveRight() {
        goToPos(this.transform.position, this.bossMovingPosition[3], 2f, 1f);
    }

    void moveBack() {
        goToPos(this.transform.position, this.bossMovingPosition[5], 2f, 1f);
    }

    /// <summary>
    /// Fires one bullet from each side spawn every 0.05 seconds while at least two remain, so 16
    /// bullets give eight pairs in about 0.4 seconds. The timer keeps running while empty, so the
    /// first pair after a refill can fire on the very next frame.
    /// </summary>
    void shootBulletForwardPlayer() {
        this.bulletForwardDelayCount += Time.deltaTime;
        if (this.bulletForwardDelayCount >= this.bulletForwardDelay && this.bulletCount >= 2) {
            this.bulletForwardDelayCount = 0;
            var bullet1 = (GameObject)Instantiate(this.bulletPrefab, this.bossBulletLeftSpawn.position, Quaternion.identity);
            var bullet2 = (GameObject)Instantiate(this.bulletPrefab, this.bossBulletRightSpawn.position, Quaternion.identity);
            this.bulletCount -= 2;
        }
    }

    /// <summary>
    /// The group timer first waits centerBulletGroupDelay, then a ring fires every
    /// centerBulletDelay until numberOfCenterBullet reaches 0, and both counters reset. With the
    /// defaults, rings come at about 4.5, 5.0 and 5.5 seconds, and the next burst starts about 4.5
    /// seconds after the last ring.
    /// </summary>
    void shootGroupBullets() {
        if (this.centerBulletGroupDelayCount < this.centerBulletGroupDelay) {
            this.centerBulletGroupDelayCount += Time.deltaTime;
        }

        if (this.centerBulletGroupDelayCount >= this.centerBulletGroupDelay) {
            if (this.centerBulletDelayCount < this.centerBulletDelay){
                this.centerBulletDelayCount += Time.deltaTime;
            }
            if (this.centerBulletDelayCount >= this.centerBulletDelay) {
                this.centerBulletDelayCount = 0;
                // 40 copies turned 9 degrees apart about the z axis cover the full 360 degrees.
                for (int i = 0; i < 40; i++) {
                    var bullet = (GameObject)Instantiate(this.centerBulletPrefab, this.bulletSpawnCenter.position, Quaternion.AngleAxis(9 * i, Vector3.forward));
                }
                this.numberOfCenterBullet--;
                if (this.numberOfCenterBullet <= 0) {
                    this.centerBulletGroupDelayCount = 0;
                    this.numberOfCenterBullet = 3;
                }
            }
        }
    }

    /// <summary>
    /// Fires one laser every 0.2 seconds while lazerCount lasts; unlike the forward bullets it does
    /// not depend on where the boss is.
    /// </summary>
    void shootLazer() {
        this.lazerForwardDelayCount += Time.deltaTime;
        if (this.lazerForwardDelayCount >= this.lazerForwardDelay && this.lazerCount > 0) {
            this.lazerForwardDelayCount = 0;
            var lazer = (GameObject)Instantiate(this.lazerPrefab, this.bossLazerSpawn.position, Quaternion.identity);
            this.lazerCount--;
        }
    }

    /// <summary>
    /// Acts only once, because of the Mode1 check. It spawns the turrets, then shows the child
    /// named explosion2 and the broken version of each gun.
    /// </summary>
    void changeMode() {
        if (this.mode == Mode.Mode1) {
            this.mode = Mode.Mode2;
            spawnTurret();
            this.bossLeftGun.transform.FindChild("explosion2").gameObject.SetActive(true);
            this.bossRightGun.transform.FindChild("explosion2").gameObject.SetActive(true);
            this.bossLeftGunBroken.SetActive(true);
            this.bossRightGunBroken.SetActive(true);
        }
    }

    void spawnTurret() {
        // Both turrets appear at the boss position; the references are kept so the death sequence
        // can destroy them.
        this.turretLeft = (GameObject)Instantiate(this.turretLeftPrefab, this.transform.position, Quaternion.identity);
        this.turretRight = (GameObject)Instantiate(this.turretRightPrefab, this.transform.position, Quaternion.identity);
    }

    void Update() {
        if (this.allowToShoot) {
            if ((this.mode == Mode.Mode1 && this.transform.position == this.bossMovingPosition[3]) || (this.transform.position == this.bossMovingPosition[4])) {
                shootBulletForwardPlayer();
            }
            if (this.mode == Mode.Mode1) {
                shootGroupBullets();
            }
            if (this.mode == Mode.Mode2) {
                shootLazer();
            }
        }
        // Checked every frame, but only the first call does anything because of the Mode1
        // condition here and inside changeMode; for example, with maxHealth 100 the switch happens
        // once health drops below 50.
        if (this.attribute.health < this.attribute.maxHealth/2 && this.mode == Mode.Mode1) {
            changeMode();
        }
        if (this.attribute.health >= 0) {
            // Skipped once health goes negative, so the bar never gets a value below zero.
            GameController.instance.bossHealthUI.fillAmount = this.attribute.health / this.attribute.maxHealth;
        }
        //is destroyed
        if (this.attribute.health <= 0) {
            // The tween is disabled inside this block, so later frames skip it and the death
            // sequence runs once; the boss object is removed three seconds after the win call.
            if (this.bossTweenPos.enabled) {
                this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                this.bossTweenPos.enabled = false;
                Destroy(turretLeft);
                Destroy(turretRight);
                GameController.instance.winGameWithBoss();
                Destroy(this.gameObject, 3);
            }
        }
    }
}
