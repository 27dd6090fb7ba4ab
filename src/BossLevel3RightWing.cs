/*
 * Fires the boss's last part once the BossLevel3 parent sets allowToShoot, with Update firing one
 * bullet each bulletDelay seconds and shoot turning the spawn point between shots. Breaking this
 * wing makes the parent run bossDestroyed, which ends the fight.
 */
using UnityEngine;

/// <summary>
/// Fires on a fixed interval and turns the spawn point 20 degrees after every shot, back to -60 when it
/// reaches 60.
/// </summary>
public class BossLevel3RightWing : MonoBehaviour {

    public Sprite wingBrokenSprite;
    public Transform bulletSpawn;
    public float bulletDelay;
    private float bulletDelayCount;
    public GameObject bulletPrefab;
    public bool allowToShoot;

    public GameObject phutlua;
    /// <summary>
    /// Tracked angle of bulletSpawn; Start sets it to -60 without rotating bulletSpawn, so the
    /// spawn must start at -60 for the two to agree.
    /// </summary>
    private float shootAngle;
    private float maxShootAngle = 60;
    private float minShootAngle = -60;
    private float deltaShootAngle = 20;

    void Start() {
        this.allowToShoot = false;
        this.shootAngle = minShootAngle;
    }

    void shoot() {
        var bullet = (GameObject)Instantiate(this.bulletPrefab, this.bulletSpawn.position, this.bulletSpawn.rotation);
        this.bulletSpawn.Rotate(new Vector3(0, 0, this.deltaShootAngle));
        // shootAngle follows the spawn point's turn from -60, since eulerAngles.z reads -60 as 300.
        this.shootAngle += this.deltaShootAngle;
        // Shots go at -60, -40, -20, 0, 20 and 40, six directions per sweep, because reaching 60
        // snaps straight back.
        if (this.shootAngle >= this.maxShootAngle) {
            this.shootAngle = this.minShootAngle;
            this.bulletSpawn.rotation = Quaternion.Euler(new Vector3(0,0,this.minShootAngle));
        }
    }

    public void brokenWing() {
        this.allowToShoot = false;
        this.gameObject.tag = "destroyed";
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = wingBrokenSprite;
        this.gameObject.transform.parent.gameObject.GetComponent<BossLevel3>().bossDestroyed();
        if (this.phutlua) this.phutlua.SetActive(false);
    }

    void Update() {
        if (this.allowToShoot) {
            this.bulletDelayCount += Time.deltaTime;
            if (this.bulletDelayCount >= this.bulletDelay) {
                shoot();
                // Resetting to zero drops leftover frame time, so the real interval comes out
                // slightly longer than bulletDelay.
                this.bulletDelayCount = 0;
            }
        }
    }
}
