using UnityEngine;

/// <summary>
/// A pickup. The player applies its effect; getItem only plays the sound and removes the pickup so
/// it is taken once.
/// </summary>
public class ItemController : MonoBehaviour {

	// Same order as GameController.itemPrefabs and the drop table in spawnItem.
	public enum ItemType {Fireball, BulletUpgrade, HP, Invincible, Life, Shield, SideBullet, SuperGun, WingMan, TrackRocket};
	public ItemType itemType;

	public void getItem () {
		if (AudioManager.instance) {
			AudioManager.instance.playGetItemSound ();
		}
		GetComponent<Collider2D> ().enabled = false;
		Destroy (gameObject);
	}
}
