/*
 * A ground turret whose head turns toward the player and which rolls one shot each time it enters
 * an "allowshoot" trigger. It is removed once it is off-screen and below the camera. On death,
 * destroyed() swaps in the blown sprite and hides the head, while contact damage goes through
 * EnemyAttribute.
 */
using UnityEngine;

public class GroundTurret : MonoBehaviour {
    public GameObject tankHead;
    
    public GameObject bulletPrefab;
    
    public Sprite blowSprite;
    
    public Transform bulletSpawn;
    
    public float timeToShoot;
    
    public float chanceToShoot;
    
    private Transform target;
    
    private Vector3 targetDir;
    public float rotateSpeed = 50f;

    public bool canShoot;
    
    private float shootTimeCount;

    void Start()
    {
        rd = GetComponent<Renderer>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void destroyed()
    {
        this.GetComponent<SpriteRenderer>().sprite = blowSprite;
        tankHead.SetActive(false);
    }

    private void shoot()
    {
        if(Random.Range(0,100) < chanceToShoot)
        {
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
        }
    }
    Renderer rd;

	void Update () {
        // The turret is destroyed only when off-screen and below the camera's y, so a turret not
        // yet scrolled into view survives.
        if(rd != null && !rd.IsVisibleFrom(Camera.main))
        {
            if(transform.position.y < Camera.main.transform.position.y)
            Destroy(this.gameObject);
        }

        targetDir = target.position - tankHead.transform.position;
        float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
        // Adding 90 means a player straight below (angle -90) gives rotation 0, so the head sprite
        // points down at rest. With rotateSpeed 50 at 60 fps the lerp factor is about 0.83, close
        // to a snap.
        tankHead.transform.rotation = Quaternion.Lerp(tankHead.transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
        if (canShoot)
        {
            shoot();
            canShoot = false;
        }
	}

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
        if (other.gameObject.tag == "Player")
        {
            this.GetComponent<EnemyAttribute>().collideWithPlayer();
        }
    }


}
