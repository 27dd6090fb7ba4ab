using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level select screen: shows which levels are unlocked and how many stars and bombs the
/// player has. A click on an unlocked level stores it and opens its scene, "Level" + number.
/// </summary>
public class LevelSelectScript : MonoBehaviour {

	public Text lblStar;
	public Text lblRocket;

	// One button per level, index = level number (0 is endless); each has a "Lock" child
	public GameObject[] levelButtons;

	void Start () {
		lblStar.text = "" + GameConstant.getStars ();
		lblRocket.text = "" + GameConstant.getNuclear ();

		for (int i = 0; i < levelButtons.Length; i++) {
			levelButtons[i].transform.FindChild ("Lock").gameObject.SetActive (GameConstant.getUnlockedLevel (i) == 0);
		}
	}

	public void selectLevel (int level) {
		// A locked level does not open.
		if (GameConstant.getUnlockedLevel (level) == 0) return;

		AudioManager.instance.playClickSound ();
		GameConstant.setLevelSelected (level);
		LoadingScreen.instance.OpenLevel ("Level" + level);
	}

	public void back () {
		AudioManager.instance.playClickSound ();
		LoadingScreen.instance.OpenLevel ("MainMenu");
	}
}
