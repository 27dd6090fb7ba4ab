/*
 * A tank whose turret tracks the player and which fires in rounds while inside an "allowshoot"
 * trigger. OnTriggerStay2D keeps re-arming canShoot. Update fires at most one shot per
 * timeIntervalShoot until numberBulletMax is reached, then waits timeToShoot before the count
 * resets. In circle mode a single ring of 20 bullets uses up the whole round, and destroyed()
 * swaps in the blown sprite and hides the turret.
 */
using UnityEngine;

public class Tank01 : MonoBehaviour {

	public GameObject tankHead;

    public GameObject bulletPrefab;

    public Sprite blowSprite;

    public Transform bulletSpawn;

    public float timeToShoot = 20f;

    public float chanceToShoot;

    private Transform target;

    public float rotateSpeed = 50f;

	private Vector3 targetDir;

    public bool canShoot;

	private float shootTimeCount;

    public float timeIntervalShoot = 1;

    private Renderer rd;
    private float countTime = 0;
    public int numberBulletMax = 3;
    public int numberBullet = 0;
    public bool multiShootCircle = false;
    public Vector3 direct = Vector3.right;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        rd = GetComponent<Renderer>();
    }

    public void destroyed()
    {
        this.GetComponent<SpriteRenderer>().sprite = blowSprite;
        tankHead.SetActive(false);
    }

    private void shoot()
    {
        if(bulletPrefab == null)
        {
            return;
        }
        if (Random.Range(0, 100) < chanceToShoot)
        {
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);
            // Parenting the bullet to the tank makes it move with the tank.
            bullet.transform.parent = this.transform;
            if(bullet.GetComponent<EBulletTankNew>() != null)
            {
                bullet.GetComponent<EBulletTankNew>().direct = this.direct;
            }
        }
    }

    private void shootMultiballCircle()
    {
        if (bulletPrefab == null)
        {
            return;
        }
        
        // Twenty bullets 18° apart cover the full 360°. The prefab must carry EBullet2 for this
        // path.
        for (int i = 0; i < 20; i++)
        {
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.AngleAxis(18 * i, Vector3.forward));
            bullet.GetComponent<EBullet2>().speed = 100;
            bullet.transform.parent = this.transform;
        }
    }

	void Update () {
        if (rd != null && !rd.IsVisibleFrom(Camera.main))
        {
            if (transform.position.y < Camera.main.transform.position.y)
                Destroy(this.gameObject);
        }
        
        // A rotateSpeed of 0 or below leaves the turret fixed.
        if(rotateSpeed > 0)
        {
        targetDir = target.position - tankHead.transform.position;
        float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
        tankHead.transform.rotation = Quaternion.Lerp(tankHead.transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
        }

        countTime += Time.deltaTime;
        // numberBullet rises even when shoot's chance roll fails, so a round counts attempts, not
        // bullets fired.
        if (canShoot && countTime > timeIntervalShoot && numberBullet < numberBulletMax)
        {
            countTime = 0;
            if (!multiShootCircle)
            {
                numberBullet++;
                shoot();
            }
            else
            {
                shootMultiballCircle();
                numberBullet = numberBulletMax;
            }
            
            canShoot = false;
        }

        // countTime is reset at each shot, so with the defaults three shots come about 1 s apart
        // and the count resets 20 s after the last one. The next shot then follows on the next
        // armed frame, because countTime already exceeds 1.
        if(numberBullet == numberBulletMax && countTime >= timeToShoot)
        {
            numberBullet = 0;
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

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            canShoot = true;
        }
    }
}
