/*
 * After startTime seconds this shows the boss warning. Two seconds later it switches on the health
 * bar and the scene's bossObject, and adds that object's EnemyAttribute score, if it has one, to
 * the level total.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigBossWave : MonoBehaviour {


	public GameObject bossObject;
	public float startTime = 75f;

	void Start () {
		Invoke ("invokeBoss", startTime);
	}

	void invokeBoss() {
		GameController.instance.showBossWarningImage ();
		Invoke ("spawnBoss", 2f);
	}

	void spawnBoss() {
		GameController.instance.bossHealthGroup.SetActive (true);
		bossObject.SetActive (true);
		if (bossObject.GetComponent<EnemyAttribute> () != null) {
			GameController.instance.totalScoreEnemiesLevel += bossObject.GetComponent<EnemyAttribute> ().score;
		}

	}
}
