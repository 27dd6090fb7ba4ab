/*
 * Fires the tail's bullets unrotated from bulletSpawn every bulletDelay seconds once its
 * BossLevel3 parent sets allowToShoot; Start clears the flag so the tail stays silent during the
 * fly-in.
 */
using UnityEngine;

public class BossLevel3Tail : MonoBehaviour {

    public Sprite tailBrokenSprite;
    public Transform bulletSpawn;
    public float bulletDelay;
    private float bulletDelayCount;
    public GameObject bulletPrefab;
    public bool allowToShoot;

    public GameObject phutlua1;
    public GameObject phutlua2;

    void Start() {
        this.allowToShoot = false;
    }

    void shoot() {
        var bullet = (GameObject)Instantiate(this.bulletPrefab, this.bulletSpawn.position, Quaternion.identity);
    }

    public void brokenTail() {
        this.allowToShoot = false;
        this.gameObject.tag = "destroyed";
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = tailBrokenSprite;
        // Breaking the tail moves the parent into the left-wing phase; phutlua1 and phutlua2 are
        // hidden only if assigned.
        this.gameObject.transform.parent.gameObject.GetComponent<BossLevel3>().changeToLeftWing();
        if (this.phutlua1) this.phutlua1.SetActive(false);
        if (this.phutlua2) this.phutlua2.SetActive(false);
    }
    void Update() {
        if (this.allowToShoot) {
            this.bulletDelayCount += Time.deltaTime;
            if (this.bulletDelayCount >= this.bulletDelay) {
                shoot();
                // Resetting to zero drops leftover frame time, so the real interval is slightly
                // longer than bulletDelay.
                this.bulletDelayCount = 0;
            }
        }
    }
}
