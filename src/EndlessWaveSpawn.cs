/*
 * Every timeToAddGroup seconds a random group prefab is spawned, with each member's health raised
 * according to the endless level. Update also spawns single aircraft along the top at random
 * intervals of up to timeAddNewEnemy seconds. The health bonus is stored in addHealth by the group
 * spawner and reused for the single aircraft, so aircraft spawned before the first group get no
 * bonus.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessWaveSpawn : MonoBehaviour
{

	public GameObject[] groupEnemyPrefab;
	public Sprite[] enemyCurveSpite;
	public Sprite[] enemyNormalSpite;
	public float timeAddNewEnemy = 4f;
	public float timeToAddGroup = 5f;
	private float countTimeAddEnemy;
	private float randomAddTime;
	public GameObject[] enemyPrefab;
	private List<GameObject> enemyList;

	private int addHealth;

	void Start()
	{
		enemyList = new List<GameObject>();
		// The first delay is random, so the first aircraft may appear on the first frame or up to
		// timeAddNewEnemy seconds in.
		randomAddTime = Random.Range(0f,timeAddNewEnemy);
		InvokeRepeating("spawnGroupEnemy",timeToAddGroup, timeToAddGroup);
	}
	private void spawnGroupEnemy() {
		int randomGr = Random.Range(0, groupEnemyPrefab.Length);
		GameObject gr = Instantiate(groupEnemyPrefab[randomGr], Vector3.zero, Quaternion.identity);
		// For example, endless level 4 adds (4 − 1) × 10 = 30 to health and maxHealth, and level 1
		// adds nothing.
		addHealth = (GameController.instance.endlessLevel - 1) * 10;
		// Only direct children are checked. "Enemy" children are raised directly; for a "curve"
		// child, its nested "Enemy1" is raised instead.
		foreach (Transform child in gr.transform) {
			if (child.tag == "Enemy") {
				child.gameObject.GetComponent<EnemyAttribute>().health += addHealth;
				child.gameObject.GetComponent<EnemyAttribute>().maxHealth += addHealth;
			}else if (child.tag == "curve") {
				GameObject curveObj = child.FindChild("Enemy1").gameObject;
				curveObj.GetComponent<EnemyAttribute>().health += addHealth;
				curveObj.GetComponent<EnemyAttribute>().maxHealth += addHealth;
			}

		}

	}
	void addRandomAirCraft(int maxRange)
	{
		// Random.Range with equal integer bounds returns that bound, so maxRange 0 or 1 always
		// gives case 0. A bound of n gives cases 0 to n − 1.
		switch (Random.Range(0, maxRange))
		{
			case 0:
				GameObject gr2 = Instantiate(enemyPrefab[0], new Vector3(Random.Range(GameController.instance.boundaryLeftRighTopBot[0], GameController.instance.boundaryLeftRighTopBot[1]), 440f, 0f), Quaternion.identity);
				gr2.GetComponent<EnemyAttribute>().health += addHealth;
				// Here maxHealth is set to the raised health, so the aircraft starts at full
				// health.
				gr2.GetComponent<EnemyAttribute>().maxHealth = gr2.GetComponent<EnemyAttribute>().health;
				break;
			case 1:
				GameObject gr3 = Instantiate(enemyPrefab[0], new Vector3(Random.Range(GameController.instance.boundaryLeftRighTopBot[0], GameController.instance.boundaryLeftRighTopBot[1]), 440f, 0f), Quaternion.identity);
				gr3.GetComponent<EnemyAttribute>().health += addHealth;
				gr3.GetComponent<EnemyAttribute>().maxHealth = gr3.GetComponent<EnemyAttribute>().health;
				break;
			case 2:
				GameObject gr4 = Instantiate(enemyPrefab[0], new Vector3(Random.Range(GameController.instance.boundaryLeftRighTopBot[0], GameController.instance.boundaryLeftRighTopBot[1]), 440f, 0f), Quaternion.identity);
				gr4.GetComponent<EnemyAttribute>().health += addHealth;
				gr4.GetComponent<EnemyAttribute>().maxHealth = gr4.GetComponent<EnemyAttribute>().health;
				break;
			case 3:
				GameObject gr5 = Instantiate(enemyPrefab[0], new Vector3(Random.Range(GameController.instance.boundaryLeftRighTopBot[0], GameController.instance.boundaryLeftRighTopBot[1]), 440f, 0f), Quaternion.identity);
				gr5.GetComponent<EnemyAttribute>().health += addHealth;
				gr5.GetComponent<EnemyAttribute>().maxHealth = gr5.GetComponent<EnemyAttribute>().health;
				break;
			case 4:
				GameObject gr6 = Instantiate(enemyPrefab[0], new Vector3(Random.Range(GameController.instance.boundaryLeftRighTopBot[0], GameController.instance.boundaryLeftRighTopBot[1]), 440f, 0f), Quaternion.identity);
				gr6.GetComponent<EnemyAttribute>().health += addHealth;
				gr6.GetComponent<EnemyAttribute>().maxHealth = gr6.GetComponent<EnemyAttribute>().health;
				break;


		}
	}

	void Update()
	{
		countTimeAddEnemy += Time.deltaTime;
		if (countTimeAddEnemy >= randomAddTime) {
			countTimeAddEnemy = 0f;
			// Each tick draws a new wait in [0, timeAddNewEnemy], so spawns are irregular and can
			// fall on back-to-back frames.
			randomAddTime = Random.Range (0f, timeAddNewEnemy);
			// One aircraft per tick: remainders 1 to 5 pick their case, the others Range(1,5).
			if ((GameController.instance.endlessLevel % 7) == 1) {
				addRandomAirCraft (0);
			}else if ((GameController.instance.endlessLevel % 7) == 2) {
				addRandomAirCraft (1);
			}else if ((GameController.instance.endlessLevel % 7) == 3) {
				addRandomAirCraft (2);
			}else if ((GameController.instance.endlessLevel % 7) == 4) {
				addRandomAirCraft (3);
			}else if ((GameController.instance.endlessLevel % 7) == 5) {
				addRandomAirCraft (4);
			}else{	
				// Remainders 0 and 6, as at levels 7 and 13, pass a bound from 1 to 4.
				addRandomAirCraft(Random.Range(1,5));
			}
		}
	}
}
