/*
 * Moves a pooled player bullet upward each frame and deactivates it once it leaves the main
 * camera's view or hits an enemy that accepts damage.
 */
using UnityEngine;

public class BulletNew : MonoBehaviour {

	public static Vector3 trans;
	private Renderer rd;
	public float damage = 5f;
	public float bullet1Speed = 560f;

	void Start () {
		rd = GetComponent<Renderer>();
	}

	void OnEnable()
	{
		// The position is static, so every bullet instance returns to the same local position
		// whenever it is enabled.
		transform.localPosition = trans;
		damage = GetComponentInParent<PlayerBullet> ().damage;
	}

	// Update is called once per frame
	void Update () {
		if (rd && !rd.IsVisibleFrom(Camera.main)){
			transform.localPosition = trans;
			gameObject.SetActive (false);
		}
		transform.Translate(Vector3.up*Time.deltaTime*bullet1Speed);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{	
		if(coll.gameObject.tag == "Enemy"){
			// If the enemy refuses damage, the bullet stays active and passes through it.
			if(!coll.gameObject.GetComponent<EnemyAttribute>().allowTakeDamage){
				return;
			}
			coll.gameObject.GetComponent<EnemyAttribute>().takeHit(damage);
			gameObject.SetActive (false);
		}

	}
}
