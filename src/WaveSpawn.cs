using UnityEngine;

public class WaveSpawn : MonoBehaviour {
	public float spawnTime;
	// Use this for initialization
	void Start () {
		Invoke ("startWave", spawnTime);
	}

	void startWave() {
		// Scores come from children, or else their children; deeper enemies are not counted.
		foreach (Transform child in transform) {
			child.gameObject.SetActive (true);
			//get total score enemies have, ONLY CHECK sub object only
			if (child.GetComponent<EnemyAttribute>() != null) {
				GameController.instance.totalScoreEnemiesLevel += child.GetComponent<EnemyAttribute>().score;
			}
			else {
				foreach (Transform child2 in child) {
					if (child2.GetComponent<EnemyAttribute>() != null) {
						GameController.instance.totalScoreEnemiesLevel += child2.GetComponent<EnemyAttribute>().score;
					}
				}
			}
		}
		//each wave has life little than 50s
		Invoke ("destroyWave", 50);
	}

	void destroyWave() {
		Destroy(gameObject);
	}
}
