/*
 * Moves an enemy plane in a fixed direction for six seconds and lets it fire when it enters a
 * trigger tagged "allowshoot". Start sets the sprite's facing from direction, and because Update
 * always translates along local down, that facing is what makes the plane move sideways. The
 * trigger callbacks arm canShoot, retag the plane when it leaves the zone, remove it on
 * "RemoveEnemy", and pass player contact to EnemyAttribute.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour {

	public GameObject bulletPrefab;
	public bool canShoot;

    public float chanceToShoot = 30f;
    public float speed = 5f;

    private float shootTimeCount;

	// Use this for initialization
	void Start () {
		shootTimeCount = 0f;
		canShoot = false;
        defaultPos = this.transform.position;
        initSprite();
        Destroy(this.gameObject, 6f);
	}
	
	// Update is called once per frame
	void Update () {
        // Translate moves by speed per frame, not per second, so without this check the plane
        // would keep moving while the game is paused.
        if (Time.timeScale == 0)
        {
            return;
        }
        // Translate works in local space. After initSprite turns the plane +90° about z, local
        // down (0,-1) becomes (1,0), so LeftToRight moves right and RightToLeft moves left with
        // the same call. None does not move.
        switch (direction)
        {
            case FlyDirection.Down:
                this.transform.Translate(Vector2.down * speed);
                break;
            case FlyDirection.LeftToRight:
                this.transform.Translate(Vector2.down * speed);
                break;
            case FlyDirection.RightToLeft:
                this.transform.Translate(Vector2.down * speed);
                break;
        }

        // canShoot is cleared after one attempt, so each entry into an "allowshoot" zone gives a
        // single chance roll.
        if (canShoot)
        {
            shoot();
            canShoot = false;
        }
	}

    private float TimeCounter;
    private Vector3 defaultPos;
    public enum FlyDirection { Down, LeftToRight, RightToLeft, None};
    public FlyDirection direction;
    private void initSprite()
    {
        switch (direction)
        {
            case FlyDirection.Down:
                break;
            case FlyDirection.LeftToRight:
                this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                break;
            case FlyDirection.RightToLeft:
                this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
                break;
        }
    }

	private void shoot()
	{
		// Range(0, 100) gives 0–99. With chanceToShoot 30, values 0–29 pass, which is 30 in 100.
		if(Random.Range(0, 100) < chanceToShoot)
		{
			GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
		}
	}

    public Transform bulletSpawn;

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            this.gameObject.tag = "destroyed";
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            canShoot = true;
        }
        else if (other.tag.Equals("RemoveEnemy"))
        {
            Destroy(this.gameObject);
        }
        if (other.gameObject.tag == "Player")
        {
            this.GetComponent<EnemyAttribute>().collideWithPlayer();
        }
    }
}
