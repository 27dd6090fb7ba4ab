/*
 * Enemy bullet aimed at where the player stood at spawn. It flies that fixed direction at speed
 * units per second, damages the player on contact, and is destroyed after three seconds. A shield
 * hit turns it away.
 */
using UnityEngine;

public class EBullet1 : MonoBehaviour {
	[Header("Enemy1 Bullet")]
	[Header("Go Forward Player Direction")]
	public float speed = 1;
	public float damage;
	Vector3 startPosition;
	Vector3 target;
	private float t;
	private float timeToReachTarget;
	private GameObject playerObject;
    private Vector3 normalizeDirection;
    public bool changeDirection;
    private Vector3 bounceDirection;
    /// <summary>
    /// Start needs a Player-tagged object to exist. The direction is computed only once, so the
    /// bullet does not follow later player movement.
    /// </summary>
    void Start() {
		playerObject = GameObject.FindGameObjectWithTag ("Player");
		startPosition = transform.position;
		target = playerObject.transform.position;
        normalizeDirection = (target - startPosition).normalized;

        // Endless (level 0) scales by endlessLevel instead. With a rate of 0.1, level 3 gives damage × 1.3,
        // and endless level 1 leaves damage unchanged.
        if (GameConstant.getLevelSelected () != 0) {
			damage = damage * (1 + GameConstant.rateDamageByLevel * GameConstant.getLevelSelected());
		} else {
			damage = damage * (1 + GameConstant.rateDamageByLevel * (GameController.instance.endlessLevel - 1));
		}					
		Destroy (gameObject, 3f);
	}
    public void hitShield()
    {
        changeDirection = true;
        bounceDirection = Vector3.down;
        // Local down rotated by 145° points about (0.57, 0.82), up and to the right. So a bullet
        // right of the player bounces up-right, and one at or left of the player bounces up-left.
        if (transform.position.x > playerObject.transform.position.x)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 145f));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, -145f));
        }
        // With its collider off, the bounced bullet no longer reaches OnTriggerEnter2D, so it
        // cannot hurt the player.
        GetComponent<CircleCollider2D>().enabled = false;
    }
	void Update () {
		if (Time.timeScale == 0)
        {
            return;
        }
        if (!changeDirection)
        {
            transform.position += normalizeDirection * speed * Time.deltaTime;

        }
        else
        {
            // Translate works in local space, so the rotation set in hitShield steers this
            // half-speed move.
            transform.Translate(bounceDirection * speed/2 * Time.deltaTime);
        }
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag =="Player" ) {
			coll.gameObject.GetComponent<PlayerController> ().takeHit (damage);
			Destroy (gameObject);
		}
	}
}
