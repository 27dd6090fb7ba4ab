/*
 * A mini-boss with any number of guns, each firing its own prefab from bulletPrefabs at the same
 * index. When RotationGun is called, it spins the boss from 180 to 0 degrees over 4 seconds, then
 * calls StartShootNow. StartShootNow enables damage, starts the single fire loop, and tweens the
 * boss to the next patrol point. Each patrol tween ends by calling StartShootNow again, so
 * movement cycles for as long as the object lives. Update picks sprite tiers from health in the
 * same way as the four-gun variant, and MoveOutScreen destroys the boss 19 seconds after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniBoss5 : MonoBehaviour {
    public GameObject[] bulletPrefabs;
    public bool canShoot =false;
    private float timeCheck;
    public float timeAllowShoot =2;
    public float shootDelay =1;
    public float delayMove =5;
    Vector3 targetDir;
    Transform target;

    public float minX;
    public float maxX;
    float currentX;
    /// <summary>
    /// This is the direction taken the next time the boss leaves x = 0. It flips at each edge.
    /// </summary>
    bool right =true;
    float nextPosition;
    private List<GameObject> bulletList;

    public Sprite[] breakerSprites;
    public Sprite[] gunBreakerSprites;
    public GameObject[] guns;
    SpriteRenderer sp;
    EnemyAttribute e;
    float posYStart;
    float rate;
	void Start ()
    {
        bulletList = new List<GameObject>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 0; i < guns.Length; i++) {
            guns[i].transform.FindChild("FireStack").gameObject.SetActive(false);
        }
        sp = GetComponent<SpriteRenderer>();
        e = GetComponent<EnemyAttribute>();
        e.allowTakeDamage = false;
        posYStart = transform.localPosition.y;

        Invoke("MoveOutScreen", 19f);
       
    }

    /// <summary>
    /// Returns to the starting local y over 2 seconds, then destroys the object.
    /// </summary>
    void MoveOutScreen() {
        // tweening from point bot to point out screen 1
        iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition.y, "to", posYStart, "time", 2f, "onupdate", (System.Action<object>)((y) =>
        {
            transform.localPosition = new Vector2(transform.localPosition.x, (float)y);
        }), "oncomplete", (System.Action<object>)((y) =>
        {
            DestroyObject(gameObject);
        })
        ));
    }

    public void RotationGun() {

        // The string "oncomplete" makes iTween call StartShootNow by name on this object once the
        // spin finishes.
        iTween.ValueTo(gameObject, iTween.Hash("from", 180, "to", 0, "time", 4f, "delay", 0, "onupdate", (System.Action<object>)((x) =>
        {
            transform.eulerAngles = new Vector3(0, 0, (float)x);
        }), "oncomplete", "StartShootNow"));
    }

    /// <summary>
    /// This method runs after the spin and again after every patrol move. The canShoot guard keeps
    /// those re-entries from starting extra fire loops.
    /// </summary>
    private void StartShootNow() {
        if (!e.allowTakeDamage)
        {
            e.allowTakeDamage = true;
        }
        if (!canShoot) {
            StartCoroutine(StartShoot());
        }
        

        // Uses exact float equality, so it relies on each tween ending exactly at its target.
        // Starting at 0 with right true, the path is 0, maxX, 0, minX, 0, and so on. If x matches
        // none of these, nextPosition keeps its previous value, which starts at 0.
        currentX = transform.position.x;
        // reconstruct the range
        if (currentX == 0) {
            if (right)
            {
                nextPosition = maxX;
            }
            else {
                nextPosition = minX;
            }
        }
        else if (currentX == maxX)
        {
            nextPosition = 0;
            right = false;
        }
        else if (currentX == minX)
        {
            nextPosition = 0;
            right = true;
        }

        // Each 2 second move waits delayMove seconds first (5 by default), then calls
        // StartShootNow again to choose the following leg.
        iTween.ValueTo(gameObject, iTween.Hash("from", currentX, "to", nextPosition, "time", 2f, "delay", delayMove, "onupdate", (System.Action<object>)((x) =>
        {
            transform.position = new Vector2((float)x, transform.position.y);
        }), "oncomplete", "StartShootNow"));

    }

    /// <summary>
    /// Fires every gun in the same frame, then schedules all flashes to hide 0.2 seconds later,
    /// before waiting shootDelay and restarting.
    /// </summary>
    IEnumerator StartShoot()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            shoot(i);
        }
        Invoke("DisableFireStack", 0.2f);
            canShoot = true;
            yield return new WaitForSeconds(shootDelay);
            StartCoroutine(StartShoot());
    }

    

	// Update is called once per frame
	void Update ()
    {

        // Tiers are the same as MiniBoss4: above 0.75, then up to 0.75, up to 0.5, and 0.25 or
        // less. For example, a rate of 0.5 uses index 2.
        rate = e.health / e.maxHealth;
        if (rate > 0.75f && sp.sprite != breakerSprites[0])
        {
            sp.sprite = breakerSprites[0];
            // Every gun shows the same damage tier sprite.
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[0];
            }
        }
        else if (rate > 0.5f && rate <= 0.75f && sp.sprite != breakerSprites[1])
        {
            sp.sprite = breakerSprites[1];
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[1];
            }
        }
        else if (rate > 0.25f && rate <= 0.5f && sp.sprite != breakerSprites[2])
        {
            sp.sprite = breakerSprites[2];
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[2];
            }
        }
        else if (rate <= 0.25f && sp.sprite != breakerSprites[3])
        {
            sp.sprite = breakerSprites[3];
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[3];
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

    /// <summary>
    /// The recoil tweens move gun i between local y -39.4 and -36.4 while keeping its x. The index
    /// is a parameter, so each call's lambdas keep their own gun.
    /// </summary>
    void shoot(int i) {

        iTween.ValueTo(gameObject, iTween.Hash(
    "from", -39.4f, "to", -36.4f, "time", 0.05f, "easetype", iTween.EaseType.easeInExpo,
    "onupdate", (System.Action<object>)((t) =>
    {
        guns[i].transform.localPosition = new Vector2(guns[i].transform.localPosition.x, (float)t);
    })
));

        iTween.ValueTo(gameObject, iTween.Hash(
    "from", -36.4f, "to", -39.4f, "time", 0.05f, "delay", 0.05f, "easetype", iTween.EaseType.easeOutExpo,
    "onupdate", (System.Action<object>)((t) =>
    {
        guns[i].transform.localPosition = new Vector2(guns[i].transform.localPosition.x, (float)t);
    })
));
        // The prefab is chosen by the same index, so bulletPrefabs must have at least as many
        // entries as guns.
        bulletList.Add(Instantiate(bulletPrefabs[i], guns[i].transform.FindChild("bulletSpawn").position, guns[i].transform.rotation));
        guns[i].transform.FindChild("FireStack").gameObject.SetActive(true);
        if (AudioManager.instance)
        {
            AudioManager.instance.playBossExplodeSound();
        }
    }

    /// <summary>
    /// Hides every gun's flash in a single pass.
    /// </summary>
    void DisableFireStack() {
        for (int i = 0; i < guns.Length; i++) {
            guns[i].transform.FindChild("FireStack").gameObject.SetActive(false);
        }
    }
}
