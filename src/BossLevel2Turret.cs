/*
 * Moves a spawned turret from where it appears to targetToGo over two seconds with its
 * TweenPosition. When that tween finishes, ready turns firing on. From then on Update fires one
 * bullet every 0.05 seconds along the turret's own rotation, with no limit, until the object is
 * destroyed.
 */
using UnityEngine;

public class BossLevel2Turret : MonoBehaviour {

    public GameObject bulletPrefab;
    private bool allowToShoot;
    public Vector3 targetToGo;

    private float bulletDelay = 0.05f;
    private TweenPosition goReadyPosition;
    private float bulletDelayCount;

    void Start() {
        this.goReadyPosition = this.GetComponent<TweenPosition>();
        this.goReadyPosition.from = this.transform.position;
        this.goReadyPosition.to = this.targetToGo;
        this.goReadyPosition.AddOnFinished(ready);
        this.goReadyPosition.duration = 2;
        this.goReadyPosition.PlayForward();
        this.goReadyPosition.enabled = true;
        // Resetting last makes the tween begin from the spawn point saved above.
        this.goReadyPosition.ResetToBeginning();
    }

    void shootBullet() {
        this.bulletDelayCount += Time.deltaTime;
        if (this.bulletDelayCount >= this.bulletDelay) {
            this.bulletDelayCount = 0;
            var bullet = (GameObject)Instantiate(this.bulletPrefab, this.transform.position, this.transform.rotation);
        }
    }

    public void ready() {
        this.allowToShoot = true;
    }

    void Update() {
        if (this.allowToShoot) {
            shootBullet();
        }
    }

}
