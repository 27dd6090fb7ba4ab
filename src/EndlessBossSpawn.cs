/*
 * Each newBoss call shows the boss warning startTime seconds later and spawns a boss two seconds
 * after that, choosing among seven bosses by endless level.
 */
using UnityEngine;

public class EndlessBossSpawn : MonoBehaviour
{
	private GameObject boss;
	public GameObject[] bossList;
	public float startTime = 60f;

	void Start()
	{
		newBoss();
	}

	public void newBoss() {
		Invoke("invokeBoss", startTime);
	}

	void invokeBoss()
	{
		GameController.instance.showBossWarningImage();
		Invoke("spawnBoss", 2f);
	}
	void spawnBoss() {
		
		CancelInvoke();
		GameController.instance.showBossHealth();
		// For example, level 9 gives bossList[1] and round (8 / 7) + 1 = 2. bossList needs at
		// least seven entries.
		boss = Instantiate(bossList[(GameController.instance.endlessLevel - 1) % 7], transform.position, Quaternion.identity);
		GameController.instance.roundEndless = ((GameController.instance.endlessLevel - 1) / 7) + 1;
	}
}
