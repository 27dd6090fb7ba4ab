/*
 * A homing rocket that targets a random Enemy-tagged object, turns toward it while flying, damages
 * the first enemy it touches, and after six seconds or with no target flies straight and is
 * removed two seconds later.
 */
using UnityEngine;

public class PlayerRocket : MonoBehaviour {
	private GameObject target;
	public float speed = 100f;
	public float rotateSpeed = 2f;
	public float damage = 50;
	private Vector3 targetDir;
	/// <summary>
	/// Counts seconds of flight, starting from whatever value is set on the component.
	/// </summary>
	public float selfDestroyTime;
	private bool targetIgnored = false;
	private bool readyToDestroy = false;

	void Start(){
		GameObject[] arrayEnemy = GameObject.FindGameObjectsWithTag ("Enemy");
		if (arrayEnemy.Length > 0) {
			target = arrayEnemy [Random.Range (0, arrayEnemy.Length)];
		}
	}

	void Update () {
		// While paused, the timer and movement both freeze.
		if (Time.timeScale == 0)
			return;
		selfDestroyTime += Time.deltaTime;
		if (selfDestroyTime > 6) {
			goForwardAndDestroy();
		} else if (target != null) {
			targetDir = target.transform.position - transform.position;
			float angle = Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg;
			// Adding 90 degrees turns the local down axis onto targetDir, which is why motion uses
			// Vector3.down.
			transform.rotation = Quaternion.Lerp (transform.rotation, 
				Quaternion.AngleAxis (angle + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
			transform.Translate (Vector3.down * speed * Time.deltaTime);
		} else {
			// Reached when no enemy existed at Start or the chosen one was destroyed.
			if (selfDestroyTime < 6) {
				goForwardAndDestroy();
			}
		}
	}

	void goForwardAndDestroy() {
		transform.Translate (Vector3.down * speed * Time.deltaTime);
		// The flag makes the delayed Destroy be scheduled only once.
		if (!readyToDestroy) {
			readyToDestroy = true;
			Destroy (gameObject, 2);
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "Enemy") {
			coll.gameObject.GetComponent<EnemyAttribute>().takeHit(damage);
			Destroy(gameObject);
		}
	}
}
