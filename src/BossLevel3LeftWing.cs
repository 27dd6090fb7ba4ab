/*
 * Fires the left wing's volleys once its BossLevel3 parent sets allowToShoot, and reports the wing
 * breaking back to that parent. After each groupBulletDelay wait, shoot fires maxSingleBullet
 * bullets 0.1 seconds apart along bulletSpawn, turns bulletSpawn 20 degrees for the next volley
 * and restarts the wait.
 */
using UnityEngine;

public class BossLevel3LeftWing : MonoBehaviour {

    public Sprite wingBrokenSprite;
    public Transform bulletSpawn;
    public float groupBulletDelay;
    private float groupBulletDelayCount;
    public GameObject bulletPrefab;
    public bool allowToShoot;
    private float bulletCount;
    public float maxSingleBullet = 8;
    public float singleBulletDelay = 0.1f;
    private float singleBulletDelayCount;

    public GameObject phutlua;

    private float maxShootAngle = 60;
    private float minShootAngle = -60;
    private float deltaShootAngle = 20;
    /// <summary>
    /// Volleys left before the aim snaps back to minShootAngle. Starting at -60, volleys go at -60,
    /// -40, -20, 0, 20 and 40; the sixth turn would reach 60 and snaps back instead.
    /// </summary>
    private float rotateCount = 6;

    void Start() {
        this.allowToShoot = false;
        this.bulletCount = maxSingleBullet;
    }

    void shoot() {
        this.singleBulletDelayCount += Time.deltaTime;
        if (this.singleBulletDelayCount >= this.singleBulletDelay && this.bulletCount > 0) {
            var bullet = (GameObject)Instantiate(this.bulletPrefab, this.bulletSpawn.position, this.bulletSpawn.rotation);
            this.singleBulletDelayCount = 0;
            this.bulletCount--;
            if (this.bulletCount == 0) {
                this.bulletSpawn.Rotate(new Vector3(0,0,this.deltaShootAngle));
                this.rotateCount--;
                if (this.rotateCount == 0) {
                    this.rotateCount = 6;
                    this.bulletSpawn.rotation = Quaternion.Euler(new Vector3(0,0,this.minShootAngle));
                }
                this.groupBulletDelayCount = 0;
                this.bulletCount = maxSingleBullet;
            }
        }
    }

    /// <summary>
    /// Breaking hands the fight to the right wing through the parent; disabling the collider stops
    /// the wing registering further hits.
    /// </summary>
    public void brokenWing() {
        this.allowToShoot = false;
        this.gameObject.tag = "destroyed";
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = wingBrokenSprite;
        this.gameObject.transform.parent.gameObject.GetComponent<BossLevel3>().changeToRightWing();
        if (this.phutlua) this.phutlua.SetActive(false);
    }

    void Update() {
        if (this.allowToShoot) {
            // The group timer stays above the threshold for the whole volley, and shoot clears it
            // after the volley's last bullet.
            this.groupBulletDelayCount += Time.deltaTime;
            if (this.groupBulletDelayCount >= this.groupBulletDelay) {
                shoot();
            }
        }
    }
}
