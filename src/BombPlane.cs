/*
 * Moves the plane down each frame. Once it has entered an "allowshoot" trigger, it spawns
 * bombPrefab every timeToPlaceBomb seconds until bombCount runs out. Leaving that trigger retags
 * it "destroyed", and a "RemoveEnemy" trigger destroys it.
 */
using UnityEngine;

public class BombPlane : MonoBehaviour {

	public float speed;
	public GameObject bombPrefab;
	public float timeToPlaceBomb;
	public int bombCount;
	public bool canShoot;
	private float shootTimeCount;
	void Start () {
		
	}

    // Update is called once per frame
    private void Update () {
        transform.Translate(Vector2.down * speed);
        if (canShoot)
        {
            shootTimeCount += Time.deltaTime;
            // The timer still resets after bombCount reaches zero, so the check keeps running but
            // no more bombs are spawned.
            if (shootTimeCount >= timeToPlaceBomb)
            {
                shootTimeCount = 0f;
                if (bombCount > 0)
                {
                    GameObject bomb = Instantiate(bombPrefab, transform.position, Quaternion.identity);
                    bombCount--;
                }
            }
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            gameObject.tag = "destroyed";
        }
    }
    void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag.Equals("allowshoot"))
		{
			canShoot = true;
		}else if (other.tag.Equals("RemoveEnemy"))
		{
			Destroy(gameObject);
		}
		if (other.gameObject.tag == "Player")
		{
			GetComponent<EnemyAttribute>().collideWithPlayer();
		}
	}
}
