using UnityEngine;

/// <summary>
/// A boat boss carrying one Gunshoot gun: it sails in on its TweenPosition, starts the gun, and
/// sinks when the gun is destroyed.
/// </summary>
public class Boat : MonoBehaviour {
	public GameObject gunObject;

	public GameObject explosion;

	void Start(){
		GetComponent<TweenPosition>().AddOnFinished(bossReady);
	}

	void bossReady(){
		gunObject.GetComponent<Collider2D>().enabled = true;
		gunObject.GetComponent<EnemyAttribute>().allowTakeDamage = true;
		gunObject.GetComponent<Gunshoot>().allowToShoot = true;
	}

	public void bossDestroyed(){
		explosion.SetActive(true);
		GameController.instance.winGameWithBoss();
		Destroy(gameObject, 3.0f);
	}

	void Update () {
		EnemyAttribute gun = gunObject.GetComponent<EnemyAttribute>();
		GameController.instance.bossHealthUI.fillAmount = gun.health / gun.maxHealth;
	}
}
