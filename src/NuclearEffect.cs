using UnityEngine;

public class NuclearEffect : MonoBehaviour {
	
	public float speed;
	private float distanceMoved;
	public GameObject explosion;
	public GameObject halo;
	private bool isExplode;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		distanceMoved += Time.deltaTime * speed;

		if (!isExplode) {	
			transform.Translate (Vector3.up * speed * Time.deltaTime);
		}

		// After 750 units of travel the object stops and explodes. isExplode makes that happen
		// only once, while distanceMoved keeps growing.
		if (distanceMoved >= 750f && !isExplode) {
			isExplode = true;
			//explode & release halo
			explosion.SetActive (true);
			halo.SetActive (true);
		} 
	}
}
