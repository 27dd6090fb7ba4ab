/*
 * Fires the BossLevel4 tail's attack, a center bullet and a tail bullet, both unrotated, every
 * bulletDelay seconds once the parent sets allowToShoot. Breaking the tail stops firing, hides its
 * turret, shows the broken sprite and calls the parent's changeToBody, which starts the body
 * phase.
 */
using UnityEngine;

public class BossLevel4Tail : MonoBehaviour {

    public Sprite tailBrokenSprite;
    public Transform bulletSpawnCenter;
    public Transform bulletSpawnTail;
    public GameObject turret;
    public GameObject bulletPrefabCenter;
    public GameObject bulletPrefabTail;
    public bool allowToShoot;
    public float bulletDelay;
    private float bulletDelayCount;

    void Start() {
        this.allowToShoot = false;
    }

    void shoot() {
        var bullet1 = (GameObject)Instantiate(this.bulletPrefabCenter, this.bulletSpawnCenter.position, Quaternion.identity);
        var bullet2 = (GameObject)Instantiate(this.bulletPrefabTail, this.bulletSpawnTail.position, Quaternion.identity);
    }

    public void brokenTail() {
        this.allowToShoot = false;
        this.turret.SetActive(false);
        this.gameObject.tag = "destroyed";
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = tailBrokenSprite;
        // This call is what moves the fight on; the parent reads the tail's health only for the
        // health bar.
        this.gameObject.transform.parent.gameObject.GetComponent<BossLevel4>().changeToBody();
    }
    void Update() {
        if (this.allowToShoot) {
            this.bulletDelayCount += Time.deltaTime;
            if (this.bulletDelayCount >= this.bulletDelay) {
                shoot();
                this.bulletDelayCount = 0;
            }
        }
    }
}
