/*
 * Player bullet that weaves on one side of its spawn x while rising bullet1Speed units per second.
 * It deactivates after three seconds of unpaused time or when it hits a damageable enemy.
 */
using UnityEngine;

public class Bullet2 : MonoBehaviour {
	public bool isLeft;
	private float index;
	private float delta;
	private float x;
	private float y;
	private float lifeTimeCount;
	public float damage = 5f;
	public float bullet1Speed = 15;
	public float amplitudeX = 10;    //biên độ dao động
	public float omegaX = 1;        //tần số góc
	private float lifeTime = 3f;
	// Use this for initialization
	void Start () {
		resetPos ();
	}
	public void setBulletWide(float wide){
		amplitudeX = wide;
	}
	/// <summary>
	/// Start runs once per object, so a reactivated bullet needs this call to restart its path from
	/// its current position.
	/// </summary>
	public void resetPos(){
		x = transform.position.x;
		y = transform.position.y;
		index = 0;
		delta = transform.position.x;	
	}
	// Update is called once per frame
	public void Update () 
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		lifeTimeCount += Time.deltaTime;
		if (lifeTimeCount >= lifeTime) {
			gameObject.SetActive (false);
			lifeTimeCount = 0f;
		}
		index += Time.deltaTime;    
		if (isLeft) {
			// The absolute value keeps the bullet on one side of delta. With amplitude 10 and
			// omega 1 it is 10 units out at about 1.57 s and back at delta near 3.14 s.
			x = delta - Mathf.Abs(amplitudeX * Mathf.Sin (omegaX * index));  
		} else {
			x = delta + Mathf.Abs(amplitudeX * Mathf.Sin (omegaX * index));  
		}
		y += (Time.deltaTime * bullet1Speed);
		transform.position = new Vector3 (x, y, 0f);

	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Enemy")
		{
            
			if(!coll.gameObject.GetComponent<EnemyAttribute>().allowTakeDamage) {
				return;
			}
			gameObject.SetActive (false);
			coll.gameObject.GetComponent<EnemyAttribute>().takeHit(damage);
		}
	}
}
