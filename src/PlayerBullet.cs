using UnityEngine;

/// <summary>
/// Root of the SpaceShip's pooled bullet. Each child set holds the BulletNew bullets of one bullet
/// level; they read damage from here when enabled.
/// </summary>
public class PlayerBullet : MonoBehaviour {
	public float damage;
	public int levelBullet;
	public bool canShootAtPet;

	// Index = levelBullet
	public GameObject[] bulletLevels;
	public GameObject petBullets;

	/// <summary>
	/// Shows the set for levelBullet, and the pet bullets while canShootAtPet, re-arming their
	/// bullets: switching each off and on again puts it back at the start.
	/// </summary>
	public void UpGradeBullet () {
		for (int i = 0; i < bulletLevels.Length; i++) {
			arm (bulletLevels[i], i == levelBullet);
		}
		arm (petBullets, canShootAtPet);
	}

	void arm (GameObject set, bool on) {
		set.SetActive (on);
		foreach (Transform bullet in set.transform) {
			bullet.gameObject.SetActive (false);
			bullet.gameObject.SetActive (on);
		}
	}
}
