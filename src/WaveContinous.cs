/*
 * Spawns enemies over time at random intervals, picking prefabs from a range that widens with the
 * selected level, placing each across the top boundary and adding its score to the level total.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveContinous : MonoBehaviour {
	public bool allowRespawnNewEnemy = true;
	public float timeAddNewEnemy = 4f;
	private float countTimeAddEnemy;
	public GameObject[] enemyPrefab;
	/// <summary>
	/// Start replaces any list assigned in the inspector, so this holds only the enemies spawned
	/// here.
	/// </summary>
	public List<GameObject> enemyList;
	// Use this for initialization
	void Start () {
		enemyList = new List<GameObject> ();
	}
	
	/// <summary>
	/// Random.Range with ints excludes maxRange, so maxRange 3 picks prefab 0, 1 or 2; enemyPrefab
	/// needs at least maxRange entries. Each spawn sits at height 440 with x between boundary
	/// entries 0 and 1.
	/// </summary>
	void addRandomAirCraft(int maxRange) {
		switch (Random.Range (0, maxRange)) {
		case 0:
			enemyList.Add((GameObject)Instantiate (enemyPrefab [0], new Vector3 (Random.Range (GameController.instance.boundaryLeftRighTopBot [0], GameController.instance.boundaryLeftRighTopBot [1]), 
			                                                                     440, 0), Quaternion.identity));
			GameController.instance.totalScoreEnemiesLevel += enemyPrefab [0].GetComponent<EnemyAttribute> ().score;
			break;
		case 1:
			enemyList.Add((GameObject)Instantiate (enemyPrefab [1], new Vector3 (Random.Range (GameController.instance.boundaryLeftRighTopBot [0], GameController.instance.boundaryLeftRighTopBot [1]), 
			                                                                     440, 0), Quaternion.identity));
			GameController.instance.totalScoreEnemiesLevel += enemyPrefab [1].GetComponent<EnemyAttribute> ().score;
			break;
		case 2:
			enemyList.Add((GameObject)Instantiate (enemyPrefab [2], new Vector3 (Random.Range (GameController.instance.boundaryLeftRighTopBot [0], GameController.instance.boundaryLeftRighTopBot [1]), 
			                                                                     440, 0), Quaternion.identity));
			GameController.instance.totalScoreEnemiesLevel += enemyPrefab [2].GetComponent<EnemyAttribute> ().score;
			break;
		case 3:
			enemyList.Add((GameObject)Instantiate (enemyPrefab [3], new Vector3 (Random.Range (GameController.instance.boundaryLeftRighTopBot [0], GameController.instance.boundaryLeftRighTopBot [1]), 
			                                                                     440, 0), Quaternion.identity));
			GameController.instance.totalScoreEnemiesLevel += enemyPrefab [3].GetComponent<EnemyAttribute> ().score;
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		if (allowRespawnNewEnemy) {
			countTimeAddEnemy += Time.deltaTime;
			// The threshold is rerolled every frame in the range 0 to timeAddNewEnemy, so spawns
			// come earlier than the interval; with 4 seconds and 1 second elapsed, each frame has
			// a one-in-four chance.
			if (countTimeAddEnemy >= Random.Range(0f, timeAddNewEnemy)) {
				countTimeAddEnemy = 0;
			
				// Level 1 uses prefab 0, level 2 prefabs 0 to 1, level 3 prefabs 0 to 2, and level
				// 4 or above all four; below 1 nothing spawns, though the timer still resets.
				if (GameController.instance.selectedLevel == 1) {
					addRandomAirCraft(1);
				} else
				if (GameController.instance.selectedLevel == 2) {
					addRandomAirCraft(2);
				}
				if (GameController.instance.selectedLevel == 3) {
					addRandomAirCraft(3);
				}
				if (GameController.instance.selectedLevel >= 4) {
					addRandomAirCraft(4);
				}
			}
		}
	}
}
