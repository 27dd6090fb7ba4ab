using UnityEngine;

/// <summary>
/// A wingman beside the player, whose child it is. toMotherAirCraft flies it in from behind to its
/// place; while shown it fires a bullet straight up every bulletDelay seconds; dispatch sends it
/// away and hides it.
/// </summary>
public class WingMan : MonoBehaviour {
	// Local position beside the player
	public Vector3 formationPos;
	public float flyInDistance = 300;
	public float speed = 5;
	public GameObject bulletPrefab;
	public float bulletDelay = 0.2f;
	private float bulletDelayCount;

	public void toMotherAirCraft () {
		if (!gameObject.activeSelf) {
			transform.localPosition = formationPos + Vector3.down * flyInDistance;
		}
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Safe when it is already away.
	/// </summary>
	public void dispatch () {
		gameObject.SetActive (false);
	}

	void Update () {
		transform.localPosition = Vector3.Lerp (transform.localPosition, formationPos, Time.deltaTime * speed);
		bulletDelayCount += Time.deltaTime;
		if (bulletDelayCount >= bulletDelay) {
			Instantiate (bulletPrefab, transform.position, Quaternion.identity);
			bulletDelayCount = 0;
		}
	}
}
