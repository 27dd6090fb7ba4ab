/*
 * Player bullet that rises at speed units per second and spins. Side bullets also drift left or
 * right, moving faster once their drift passes travelCap. It deactivates after 1.5 s or when it
 * hits a damageable enemy.
 */
using UnityEngine;

public class Bullet4 : MonoBehaviour {
	public float speed;
	public float damage = 5f;
	public float bullet1Speed = 15;
	public float rotateSpeed;
	public float travelCap = 50f;
	public float spread = 2f;
	public float xSpeed;
	private float x;
	private float y;
	private float travelLength = 0;
	public bool isRight = true;
	public bool isCenter = true;
	private float lifeTimeCount;
	private float lifeTime = 1.5f;
    // Use this for initialization
    void Start () {
		x = transform.position.x;
		y = transform.position.y;
		travelLength = 0;
    }

	/// <summary>
	/// Start runs only once, so a reused bullet must call this to take its new position as the
	/// origin of its path.
	/// </summary>
	public void reset(){
		x = transform.position.x;
		y = transform.position.y;
		travelLength = 0;
	}
    
    // Update is called once per frame
    private void Update () {
		if (Time.timeScale == 0)
		{
			return;
		}
		y += Time.deltaTime * speed;
		lifeTimeCount += Time.deltaTime;

		if (lifeTimeCount >= lifeTime) {
			gameObject.SetActive (false);
			lifeTimeCount = 0f;
		}
		// With xSpeed 100 and travelCap 50, a side bullet drifts 100 units per second for the
		// first 0.5 s, then 200 per second with spread 2.
		travelLength += Time.deltaTime * xSpeed;
		if (isCenter) {
			x = transform.position.x;
		} else {
			if (isRight) {
				if (travelLength < travelCap) {
					x = x + Time.deltaTime * xSpeed;
				} else {
					x = x + (Time.deltaTime * xSpeed) * spread;
				}
			} else {
				if (travelLength < travelCap) {
					x = x - Time.deltaTime * xSpeed;
				} else {
					x = x - (Time.deltaTime * xSpeed) * spread;
				}
			}
		}
		transform.position = new Vector3(x,y,0f);
		// A negative angle about z turns the sprite clockwise at rotateSpeed degrees per second.
		transform.Rotate (Vector3.forward * Time.deltaTime * -rotateSpeed);
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Enemy")
		{
			if(!coll.gameObject.GetComponent<EnemyAttribute>().allowTakeDamage) {
				return;
			}
			coll.gameObject.GetComponent<EnemyAttribute> ().takeHit (damage);
			gameObject.SetActive (false);
		}
	}

}
