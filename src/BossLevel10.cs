using UnityEngine;

/// <summary>
/// Boss whose health is the sum of its Gunshoot guns: it flies in on its TweenPosition, starts the
/// guns, and dies once every gun reports destroyed.
/// </summary>
public class BossLevel10 : MonoBehaviour {
	public float bossHealth;
	public GameObject[] gunObjects;

	public GameObject explosion;

	void Start(){
		GetComponent<TweenPosition>().AddOnFinished(bossReady);
	}

	/// <summary>
	/// Returns on the first gun still standing; only a full set of destroyed guns ends the fight.
	/// </summary>
	public void checkBossDestroyed(){
		for(int i=0; i<gunObjects.Length; i++){
			if(gunObjects[i].GetComponent<Gunshoot>().isDestroyed == false){
				return;
			}
		}
		bossDestroyed();
	}

	public void bossDestroyed(){
		explosion.SetActive(true);
		GameController.instance.winGameWithBoss();
		Destroy(gameObject, 3.0f);
	}

	public void bossReady(){
		for(int i=0; i<gunObjects.Length; i++){
			gunObjects[i].GetComponent<Collider2D>().enabled = true;
			gunObjects[i].GetComponent<EnemyAttribute>().allowTakeDamage = true;
			gunObjects[i].GetComponent<Gunshoot>().allowToShoot = true;
		}
	}

	// The bar is the guns' health over their maxHealth, which holds the level's scaling.
	void Update () {
		bossHealth = 0;
		float bossMaxHealth = 0;
		for(int i = 0; i < gunObjects.Length; i++){
			bossHealth += gunObjects[i].GetComponent<EnemyAttribute>().health;
			bossMaxHealth += gunObjects[i].GetComponent<EnemyAttribute>().maxHealth;
		}
		GameController.instance.bossHealthUI.fillAmount = bossHealth/ bossMaxHealth;
	}
}
