/*
 * Enemy bullet that moves along its own local down at speed units per second and is destroyed
 * after three seconds. On hitting the player it deals damage, then either plays its explosion
 * child before being destroyed or is destroyed at once. A shield hit rotates it away.
 */
using UnityEngine;

public class EBullet2 : MonoBehaviour {
	[Header("Just Go Forward")]	
	public float damage = 5f;
	public float speed = 5f;
	public bool allowDestroy = true;
	public GameObject explosive;
    public bool changeDirection;
    private GameObject playerObject;
    private Vector3 bounceDirection;
    void Start() {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        // Damage is scaled once at spawn. Endless (level 0) uses endlessLevel - 1 instead, so endless level
        // 1 adds nothing.
        if (GameConstant.getLevelSelected() != 0)
        {
            damage = damage * (1 + GameConstant.rateDamageByLevel * GameConstant.getLevelSelected());
        }
        else
        {
            damage = damage * (1 + GameConstant.rateDamageByLevel * (GameController.instance.endlessLevel - 1));
        }
        Destroy (gameObject, 3f);
	}
    public void hitShield()
    {
        changeDirection = true;
        bounceDirection = Vector3.down;
        // Update always moves along local down, so this rotation alone changes the path: 145°
        // sends a bullet right of the player up-right, and −145° sends the rest up-left.
        if (transform.position.x > playerObject.transform.position.x)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 145f));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, -145f));
        }
        // A BoxCollider2D is disabled if there is one, otherwise a CircleCollider2D, so the
        // bounced bullet stops reaching the player.
        if (GetComponent<BoxCollider2D>() != null)
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (GetComponent<CircleCollider2D>() != null)
        {
            GetComponent<CircleCollider2D>().enabled = false;
        }
    }
    void Update () {
		if (Time.timeScale == 0)
		{
			return;
		}
		transform.Translate (Vector3.down * speed * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag =="Player" ) {
			coll.gameObject.GetComponent<PlayerController> ().takeHit (damage);
			if (explosive) {
                // The sprite is hidden and destruction is delayed by sprites.Length × speedPlay;
                // for example, 8 frames at 0.05 gives 0.4 s.
                GetComponent<SpriteRenderer>().enabled = false;
                explosive.SetActive(true);
                if (AudioManager.instance) {
                    AudioManager.instance.playEnemyExlodeSound();
                }                    
                Destroy(gameObject, explosive.GetComponent<AnimatorSprites>().sprites.Length * explosive.GetComponent<AnimatorSprites>().speedPlay);
            }else{
                Destroy (gameObject);
            }
		}
	}

}
