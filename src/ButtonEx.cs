using UnityEngine;

/// <summary>
/// The button on each upgrade bar. A click hands this button to MainMenuScript.upgradeStat, which
/// picks the stat by the button's parent; a disabled button (a locked plane) ignores the click.
/// </summary>
public class ButtonEx : MonoBehaviour {

	void OnClick () {
		if (!enabled) return;
		FindObjectOfType<MainMenuScript> ().upgradeStat (gameObject);
	}
}
