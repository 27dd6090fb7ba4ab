/*
 * Enemy bullet fired toward the player's position at spawn, flying that fixed direction at speed
 * units per second. Its damage is scaled once at spawn; it hurts the player on contact and is
 * destroyed after three seconds.
 */
using UnityEngine;

public class EBullet3 : MonoBehaviour {
	[Header("Tank01 Bullet")]
	[Header("Go Forward Player Direction")]
	public float speed = 1;
	public float damage;
	Vector3 startPosition;
	Vector3 target;
	private float t;
	private float timeToReachTarget;
	private GameObject playerObject;
    private Vector3 normalizeDirection;
    void Start() {
		playerObject = GameObject.FindGameObjectWithTag ("Player");
		startPosition = transform.position;
		target = playerObject.transform.position;
        normalizeDirection = (target - startPosition).normalized;
        // With a rate of 0.2, level 2 gives damage × 1.4. In endless mode (level 0), endlessLevel
        // 3 gives the same multiplier.
        if (GameConstant.getLevelSelected () != 0) {
			damage = damage * (1 + GameConstant.rateDamageByLevel * GameConstant.getLevelSelected());
		} else {
			damage = damage * (1 + GameConstant.rateDamageByLevel * (GameController.instance.endlessLevel - 1));
		}
		Destroy (gameObject, 3f);
	}

	void Update () {
        if (Time.timeScale == 0)
        {
            return;
        }
        transform.position += normalizeDirection * speed * Time.deltaTime;

        
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag =="Player" ) {
			coll.gameObject.GetComponent<PlayerController> ().takeHit (damage);
			Destroy (gameObject);
		}
	}
}
