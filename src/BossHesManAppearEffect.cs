using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss made of GunLevel11 guns: it appears on its TweenPosition, wakes every gun, and ends the
/// fight once each gun has reported itself destroyed through GunControl.
/// </summary>
public class BossHesManAppearEffect : MonoBehaviour {
	public GunLevel11[] guns;
	List<GunLevel11> destroyedGuns = new List<GunLevel11>();

	public GameObject explosion;

	void Start(){
		GetComponent<TweenPosition>().AddOnFinished(bossReady);
	}

	void bossReady(){
		for(int i = 0; i < guns.Length; i++){
			guns[i].StartActive = true;
		}
	}

	/// <summary>
	/// A gun can report more than once (a later hit on a destroyed gun), so each gun counts once.
	/// </summary>
	public void GunControl(GunLevel11 gun){
		if(destroyedGuns.Contains(gun)) return;
		destroyedGuns.Add(gun);
		if(destroyedGuns.Count == guns.Length){
			explosion.SetActive(true);
			GameController.instance.winGameWithBoss();
			Destroy(gameObject, 3.0f);
		}
	}

	void Update () {
		float bossHealth = 0, bossMaxHealth = 0;
		for(int i = 0; i < guns.Length; i++){
			bossHealth += guns[i].GetComponent<EnemyAttribute>().health;
			bossMaxHealth += guns[i].GetComponent<EnemyAttribute>().maxHealth;
		}
		GameController.instance.bossHealthUI.fillAmount = bossHealth / bossMaxHealth;
	}
}
