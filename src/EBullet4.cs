/*
 * Enemy bullet that moves along its local down at speed units per second. On touching the player
 * it deals its level-scaled damage and is destroyed; otherwise it is destroyed three seconds after
 * spawn.
 */
using UnityEngine;

public class EBullet4 : MonoBehaviour {
	[Header("Just Go Forward")]	
	public float damage;
	public float speed = 1f;
	void Start() {
		// Damage is scaled once at spawn. Endless (level 0) uses endlessLevel - 1, so endless level 1 is
		// unscaled.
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
		transform.Translate (Vector3.down*Time.deltaTime*speed);
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag =="Player" ) {
			coll.gameObject.GetComponent<PlayerController> ().takeHit (damage);
			Destroy (gameObject);
		}
	}
}
