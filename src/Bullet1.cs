/*
 * Player bullet that moves up bullet1Speed units per frame. It deactivates itself when
 * IsVisibleFrom reports it unseen by the main camera, or when it hits a damageable enemy, to which
 * it applies damage.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    private Renderer rd;
    public float damage = 5f;
    public float bullet1Speed = 15;
    void Start()
    {
        rd = GetComponent<Renderer>();

    }
    void Update()
    {

        // This runs before the pause check, so a bullet the camera no longer sees is put away even
        // while time is stopped.
        if (rd && !rd.IsVisibleFrom(Camera.main))
        {
            gameObject.SetActive(false);
        }
        if (Time.timeScale == 0)
		{
			return;
		}
		transform.Translate (Vector2.up * bullet1Speed);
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
