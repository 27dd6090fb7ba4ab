/*
 * A mini-boss that cannot take damage until RotationGun is called, which switches damage on and
 * starts a fire loop that shoots from two gun muzzles every shootDelay seconds. Each frame Update
 * picks hull and gun sprites from the health fraction. Start must run before the other methods,
 * since it caches the EnemyAttribute and records the starting local y. Nineteen seconds after
 * Start, MoveOutScreen tweens the boss back to that y and destroys it, whatever its health or
 * firing state. The canShoot flag is the shared guard that keeps more than one fire loop from
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniBoss4 : MonoBehaviour {
    public GameObject bulletPrefab;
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
    private List<GameObject> bulletList;

    public Sprite[] breakerSprites;
    public Sprite[] gunBreakerSprites;
    public GameObject guns;
    SpriteRenderer sp;
    EnemyAttribute e;
    float posYStart;
    float rate;

	/// <summary>
	/// Hides both muzzle flashes so that they only appear during shoot. Records the starting local
	/// y as the later exit target.
	/// </summary>
	void Start ()
    {
        bulletList = new List<GameObject>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        guns.transform.FindChild("FireStack").gameObject.SetActive(false);
        guns.transform.FindChild("FireStack1").gameObject.SetActive(false);

        sp = GetComponent<SpriteRenderer>();
        e = GetComponent<EnemyAttribute>();
        e.allowTakeDamage = false;
        posYStart = transform.localPosition.y;

        Invoke("MoveOutScreen", 19f);
       
    }

    /// <summary>
    /// Tweens local y from its current value to posYStart over 2 seconds, then destroys the object.
    /// If the boss never moved, from and to are equal, but it still waits the full 2 seconds before
    /// being destroyed.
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

    /// <summary>
    /// Repeated calls start only one loop. StartCoroutine runs StartShoot synchronously up to its
    /// first yield, so canShoot is already true when this call returns.
    /// </summary>
    public void RotationGun() {

        if (!e.allowTakeDamage) {
            e.allowTakeDamage = true;
        }

        if (!canShoot)
        {
            StartCoroutine(StartShoot());
        }
    }

    /// <summary>
    /// Rather than looping, each pass fires, waits shootDelay, and then starts a fresh coroutine.
    /// The loop therefore lasts until the object is destroyed. With the default delay of 1, this
    /// gives two bullets per second.
    /// </summary>
    IEnumerator StartShoot()
    {
        shoot();
        canShoot = true;
        yield return new WaitForSeconds(shootDelay);
        StartCoroutine(StartShoot());
    }



    // Update is called once per frame
    void Update ()
    {
        
        // The tiers split at 0.75, 0.5 and 0.25, with the upper bound inclusive. For example, a
        // rate of exactly 0.75 fails the first strict test and selects index 1. Both sprite arrays
        // need at least four entries.
        rate = e.health / e.maxHealth;
        // Comparing against the current sprite avoids reassigning the same sprite on every frame.
        if (rate > 0.75f && sp.sprite != breakerSprites[0]) {
            sp.sprite = breakerSprites[0];
            guns.gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[0];
        }
        else if (rate > 0.5f && rate <= 0.75f && sp.sprite != breakerSprites[1])
        {
            sp.sprite = breakerSprites[1];
            guns.gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[1];

        }
        else if (rate > 0.25f && rate <= 0.5f && sp.sprite != breakerSprites[2])
        {
            sp.sprite = breakerSprites[2];
            guns.gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[2];

        }
        else if (rate <= 0.25f && sp.sprite != breakerSprites[3]) {
            sp.sprite = breakerSprites[3];
            guns.gameObject.GetComponent<SpriteRenderer>().sprite = gunBreakerSprites[3];
        }



    }

    /// <summary>
    /// Leaving a trigger tagged "allowshoot" retags this boss "destroyed".
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("allowshoot"))
        {
            gameObject.tag = "destroyed";
        }

    }

    /// <summary>
    /// The two 0.05 second tweens recoil the gun's local y from -6.2 to -3.2 and back, with x
    /// pinned to 0. The second tween is delayed 0.05 seconds, so it starts as the first one ends.
    /// </summary>
    void shoot() {

        iTween.ValueTo(gameObject, iTween.Hash(
    "from", -6.2f, "to", -3.2f, "time", 0.05f, "easetype", iTween.EaseType.easeInExpo,
    "onupdate", (System.Action<object>)((t) =>
    {
        guns.transform.localPosition = new Vector2(0, (float)t);
    })
));

        iTween.ValueTo(gameObject, iTween.Hash(
    "from", -3.2f, "to", -6.2f, "time", 0.05f, "delay", 0.05f, "easetype", iTween.EaseType.easeOutExpo,
    "onupdate", (System.Action<object>)((t) =>
    {
        guns.transform.localPosition = new Vector2(0, (float)t);
    })
));

        // Each bullet spawns at its named muzzle child, using the gun's rotation.
        bulletList.Add(Instantiate(bulletPrefab, guns.transform.FindChild("bulletSpawn").position, guns.transform.rotation));
        bulletList.Add(Instantiate(bulletPrefab, guns.transform.FindChild("bulletSpawn1").position, guns.transform.rotation));
        guns.transform.FindChild("FireStack").gameObject.SetActive(true);
        guns.transform.FindChild("FireStack1").gameObject.SetActive(true);
        // The flashes shown below are hidden 0.2 seconds later by DisableFireStack.
        Invoke("DisableFireStack", 0.2f);

        // The sound plays only when an AudioManager instance exists.
        if (AudioManager.instance)
        {
            AudioManager.instance.playBossExplodeSound();
        }
    }


    void DisableFireStack() {
        guns.transform.FindChild("FireStack").gameObject.SetActive(false);
        guns.transform.FindChild("FireStack1").gameObject.SetActive(false);
    }
}
