/*
 * Runs a wave of bossCount copies of bossPrefab. After startTime a warning is shown, and from two
 * seconds later one boss spawns every timeSpawnEachBoss seconds with a random skin and x, each
 * adding its score to the level total.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossWaveLevel1 : MonoBehaviour {

	public GameObject bossPrefab;
	public Sprite[] bossSkin;
	public float startTime = 75f;
	public int bossCount = 15;
	public float timeSpawnEachBoss = 2f;

	void Start () {
		Invoke ("invokeBoss", startTime);
	}

	void invokeBoss() {
		GameController.instance.showBossWarningImage ();
		InvokeRepeating ("spawnBoss", 2f, timeSpawnEachBoss);
	}

	void spawnBoss() {
		GameObject boss = Instantiate (bossPrefab, new Vector3 (Random.Range (GameController.instance.boundaryLeftRighTopBot [0], GameController.instance.boundaryLeftRighTopBot [1]), 440f, 0f), Quaternion.identity);
		GameController.instance.totalScoreEnemiesLevel += boss.GetComponent<EnemyAttribute> ().score;
		boss.GetComponent<SpriteRenderer> ().sprite = bossSkin [Random.Range (0, bossSkin.Length)];
		bossCount--;
		// With the defaults, the 15th boss spawns 2 + 14 × 2 = 30 s after the warning, and the
		// airport appears 2 s after that.
		if (bossCount <= 0) {
			CancelInvoke ("spawnBoss");
			Invoke("showAirPort",2f);
		}
	}

	void showAirPort() {
		GameController.instance.airPort.SetActive (true);
		GameController.instance.airPort.GetComponentInParent<OffsetScroller>().moveAirPort = true;
	}
}
