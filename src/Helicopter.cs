/*
 * A helicopter that flies a set distance down from its spawn point, aims at and fires on the
 * player, then turns round and leaves. Update drives every phase from countTime: it approaches
 * until retreatTime and shoots from timeAllowShoot on. It then turns, flies back, and destroys
 * itself five seconds after the retreat begins.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helicopter : MonoBehaviour {

	public Transform bulletSpawn;
    //speed
    public float moveForwardDistance = 150f;
    public float speed = 15f;
    public float rotateSpeed = 5f;
    public float timeAllowShoot = 2f;
    private Vector3 stopPoint;
    private Vector3 retreatPoint;
    public GameObject bulletPrefab;
    public float shootDelay = 1f;
    public bool isRocket;
    public float retreatTime = 7;
    private Vector3 targetDir;
    private float countTime;
    private float countTimeShootDelay;
    private Transform target;
    private List<GameObject> bulletList;
    private bool isRetreat = false;
    void Start()
    {
        bulletList = new List<GameObject>();
        // The stop and retreat points lie moveForwardDistance below and above the spawn position.
        stopPoint = new Vector3(transform.position.x, transform.position.y - moveForwardDistance, 0);
        retreatPoint = new Vector3(transform.position.x, transform.position.y + moveForwardDistance, 0);
        // Starting the timer full lets the first shot fire on the first frame that shooting is
        // allowed.
        countTimeShootDelay = shootDelay;
    }

    void Update()
    {
        countTime += Time.deltaTime;
        if (!isRetreat)
            transform.position = Vector3.Lerp(transform.position, stopPoint, Time.deltaTime * speed);

        if(countTime >= timeAllowShoot && !isRetreat)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            targetDir = target.position - transform.position;
            float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle + 90, Vector3.forward), rotateSpeed * Time.deltaTime);
            countTimeShootDelay += Time.deltaTime;
            if (countTimeShootDelay >= shootDelay)
            {
                shoot();
            }
        }

        // With retreatTime 7, the helicopter stops firing and starts turning at 7 s, moves toward
        // retreatPoint from 9 s, and is destroyed at 12 s.
        if(countTime >= retreatTime)
        {
            isRetreat = true;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(180, Vector3.forward), rotateSpeed * Time.deltaTime);
            if (countTime >= retreatTime + 2)
            {
                transform.position = Vector3.Lerp(transform.position, retreatPoint, Time.deltaTime * speed);
            }
            if (countTime >= retreatTime + 5)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            this.gameObject.tag = "destroyed";
        }
    }

    void shoot()
    {
        countTimeShootDelay = 0;
        if (!isRocket)
            bulletList.Add(Instantiate(bulletPrefab, bulletSpawn.position, transform.rotation));
        else
            bulletList.Add(Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation));
    }
}
