/*
 * A tank that tracks the player with its turret and, if its single chance roll passes, fires a
 * burst of bulletShoot bullets after entering an "allowshoot" trigger. The roll is made once in
 * Start, so a tank either fires its whole burst or never fires. destroyed() cancels the burst by
 * clearing canShoot.
 */
using UnityEngine;

public class Tank02 : MonoBehaviour {

	public GameObject tankHead;
    
    public GameObject bulletPrefab;
    
    public Sprite blowSprite;
    
    public Transform bulletSpawn;
    
    public float timeToShoot;
    
    public float chanceToShoot;
    
    private Transform target;
    
    private Vector3 targetDir;
    
    public int bulletShoot = 3;

    public float rotateSpeed = 5f;

    public bool canShoot;
    
    private float shootTimeCount;

    public float bulletDelay = 0.2f;

    private float bulletCountTime;

    private float tempChanceToShoot;

    public bool canAutoDestroy = true;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // This value is fixed for the tank's whole life and is compared against chanceToShoot in
        // shoot.
        tempChanceToShoot = Random.Range(0, 100);
        // With canAutoDestroy set, the tank removes itself 10 s after spawning.
        if (canAutoDestroy)
            Destroy(this.gameObject, 10f);
    }
    public void destroyed()
    {
        this.GetComponent<SpriteRenderer>().sprite = blowSprite;
        tankHead.SetActive(false);
        canShoot = false;
    }
    private void shoot()
    {
        if (tempChanceToShoot < chanceToShoot)
        {
            // Time builds up only while armed. With bulletDelay 0.2 and bulletShoot 3, shots come
            // 0.2, 0.4 and 0.6 s after arming, and then bulletShoot stays at 0.
            bulletCountTime += Time.deltaTime;
            if(bulletCountTime >= bulletDelay && bulletShoot > 0)
            {
                // Bullets leave along the turret's current rotation.
                GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, tankHead.transform.rotation);
                bulletCountTime = 0;
                bulletShoot--;
            }
            
        }
    }

	void Update () {
        targetDir = target.position - tankHead.transform.position;
        float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
        tankHead.transform.rotation = Quaternion.Lerp(tankHead.transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
        
        // Once armed the burst runs to the end, unless the tank is destroyed first.
        if (canShoot)
        {
            shoot();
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
