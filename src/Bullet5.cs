/*
 * Player bullet that moves up bullet1Speed units each unpaused frame. It deactivates after 1.5 s
 * of unpaused time, or when it hits a damageable enemy, to which it applies damage.
 */
using UnityEngine;

public class Bullet5 : MonoBehaviour
{
    
	public float damage = 5f;
	public float bullet1Speed = 15;
	private float lifeTimeCount;
	private float lifeTime = 1.5f;
	void Update () 
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		transform.Translate (Vector2.up * bullet1Speed);
		lifeTimeCount += Time.deltaTime;
		if (lifeTimeCount >= lifeTime) {
			gameObject.SetActive (false);
			// The counter is reset here so a reactivated bullet gets a fresh 1.5 s.
			lifeTimeCount = 0f;
		}

	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Enemy")
		{
			if (!coll.gameObject.GetComponent<EnemyAttribute>().allowTakeDamage) {
				return;
			}
			coll.gameObject.GetComponent<EnemyAttribute> ().takeHit (damage);
			gameObject.SetActive (false);
		}
	}

}
