using UnityEngine;

public class RemoveBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Player bullets entering this trigger are deactivated, not destroyed.
		if (other.tag.Equals("playerBullet")) {
			other.gameObject.SetActive(false);
		}
	}
}
