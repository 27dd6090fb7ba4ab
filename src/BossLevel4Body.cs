/*
 * Fires the body's attack once its BossLevel4 parent sets allowToShoot. Every bulletDelay seconds,
 * shoot spawns a straight center bullet, a rocket and a left bullet turned 20 degrees about z.
 * Breaking the body turns off both turrets, shows the broken sprite and calls the parent's
 * bossDestroyed, which ends the fight.
 */
using UnityEngine;

public class BossLevel4Body : MonoBehaviour {

    public Sprite bodyBrokenSprite;
    public Transform bulletSpawnCenter;
    public Transform bulletSpawnLeft;
    public Transform rocketSpawn;
    public GameObject turret1;
    public GameObject turret2;
    public GameObject bulletPrefabCenter;
    public GameObject bulletPrefabLeft;
    public GameObject rocketPrefab;
    public bool allowToShoot;
    public float bulletDelay;
    private float bulletDelayCount;

    private float maxShootAngle = 60;
    private float minShootAngle = -60;
    private float deltaShootAngle = 20;
    private float rotateCount = 6;

    void Start() {
        this.allowToShoot = false;
    }

    void shoot() {
        var bullet1 = (GameObject)Instantiate(this.bulletPrefabCenter, this.bulletSpawnCenter.position, Quaternion.identity);
        var bullet3 = (GameObject)Instantiate(this.rocketPrefab, this.rocketSpawn.position, Quaternion.identity);
        var bullet4 = (GameObject)Instantiate(this.bulletPrefabLeft, this.bulletSpawnLeft.position, Quaternion.Euler(new Vector3(0,0,20f)));
    }

    public void brokenBody() {
        this.allowToShoot = false;
        this.gameObject.tag = "destroyed";
        this.turret1.SetActive(false);
        this.turret2.SetActive(false);
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // The collider is disabled so the broken body stops registering hits, while the renderer
        // is switched back on to show the broken sprite.
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = bodyBrokenSprite;
        this.gameObject.transform.parent.gameObject.GetComponent<BossLevel4>().bossDestroyed();
    }

    void Update() {
        if (this.allowToShoot) {
            this.bulletDelayCount += Time.deltaTime;
            if (this.bulletDelayCount >= this.bulletDelay) {
                shoot();
                // Resetting to zero drops leftover frame time, so volleys come slightly further
                // apart than bulletDelay.
                this.bulletDelayCount = 0;
            }
        }
    }
}
