using UnityEngine;

/// <summary>
/// Allows you to set a target object's active state by clicking on this object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// Sets, not toggles; with no target the click does nothing.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
