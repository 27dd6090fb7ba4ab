using UnityEngine;

public class NuclearBomb : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag.Equals("RemoveEnemy")){
			Destroy(this.gameObject);
		}
		if (other.gameObject.tag == "Player") {
			// The pickup's effect is handled by EnemyAttribute, which must be on this object.
			GetComponent<EnemyAttribute>().collideWithPlayer();	
			Destroy(this.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
