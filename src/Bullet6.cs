/*
 * Player bullet whose path is chosen by canMoveSin: either a one-sided weave rising bullet1Speed
 * units per second, or a straight climb of bullet1Speed units per frame. It deactivates off
 * screen, on hitting a damageable enemy, or after three seconds when weaving.
 */
using UnityEngine;

public class Bullet6 : MonoBehaviour {
	public bool isLeft;
	public bool canMoveSin;
	private float index;
	private float delta;
	private float x;
	private float y;
	public float damage = 5f;
	public float bullet1Speed = 15;
	public float amplitudeX = 10;    //biên độ dao động
	public float omegaX = 1;        //tần số góc
	private float lifeTimeCount;
	private float lifeTime = 3f;
    private Renderer rd;
    // Use this for initialization
    void Start () {
		resetPos ();
        rd = GetComponent<Renderer>();
    }
	public void setBulletWide(float wide){
		amplitudeX = wide;
	}
	/// <summary>
	/// A reused weaving bullet must call this, because Start never runs again to reset the weave
	/// origin.
	/// </summary>
	public void resetPos(){
		x = transform.position.x;
		y = transform.position.y;
		index = 0;
		delta = transform.position.x;	
	}
    // Update is called once per frame
    public void Update()
    {
        // This is checked before the pause test, so an unseen bullet is put away even while time
        // is stopped. OnBecameInvisible below also deactivates it when its renderer is seen by no
        // camera.
        if (rd && !rd.IsVisibleFrom(Camera.main))
        {
            gameObject.SetActive(false);
        }
        if (Time.timeScale == 0)
		{
			return;
		}
		if (canMoveSin) {
			// The lifetime counts only in weaving mode, so a straight bullet ends only off screen
			// or on a hit.
			lifeTimeCount += Time.deltaTime;
			if (lifeTimeCount >= lifeTime) {
				gameObject.SetActive (false);
				lifeTimeCount = 0f;
			}
			index += Time.deltaTime;    
			if (isLeft) {
				x = delta - Mathf.Abs(amplitudeX * Mathf.Sin (omegaX * index));  
			} else {
				x = delta + Mathf.Abs(amplitudeX * Mathf.Sin (omegaX * index));  
			}
			y += (Time.deltaTime * bullet1Speed);
			transform.position = new Vector3 (x, y, 0f);
		} else {
			transform.Translate (Vector2.up * bullet1Speed);
		}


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
    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }
}
