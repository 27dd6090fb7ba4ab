using UnityEngine;

/// <summary>
/// On the player's shield object: each enemy bullet that touches it is deflected by its own
/// hitShield.
/// </summary>
public class PlayerShield : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.GetComponent<EBullet1> () != null) {
			coll.GetComponent<EBullet1> ().hitShield ();
		} else if (coll.GetComponent<EBullet2> () != null) {
			coll.GetComponent<EBullet2> ().hitShield ();
		} else if (coll.GetComponent<EBulletTankNew> () != null) {
			coll.GetComponent<EBulletTankNew> ().hitShield ();
		}
	}
}
