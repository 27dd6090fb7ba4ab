/*
 * Moves an enemy bullet along direct every frame and scales its damage by the selected or endless
 * level at Start. It hits the player once on trigger and then destroys itself. A shield can
 * deflect it through hitShield.
 */
using UnityEngine;
public class EBulletTankNew : MonoBehaviour
{
	public bool changeDirection;
	[Header("Just Go Forward")]
	public float damage = 5;
	public float speed = 40f;
	public bool allowDestroy = true;
	public Vector3 direct = new Vector3(1,0,0);
	private GameObject playerObject;
	private Vector3 bounceDirection;
	private Renderer rd;
	void Start()
	{
		// The object tagged Player must exist at Start, because hitShield compares positions with
		// it.
		playerObject = GameObject.FindGameObjectWithTag("Player");
		// Endless (level 0) scales by endlessLevel instead. E.g. with a rate of 0.1 at level 3, a damage of
		// 5 becomes 6.5.
		if(GameConstant.getLevelSelected() != 0){
			damage = damage * (1 + GameConstant.rateDamageByLevel*GameConstant.getLevelSelected());
		}
		else
		{
			damage = damage * (1 + GameConstant.rateDamageByLevel*(GameController.instance.endlessLevel - 1));
		}
		rd = GetComponent<Renderer>();
	}
	public void hitShield()
	{
		// Turns the bullet 145 degrees away from the player's side. Translate moves in local
		// space, so the rotation redirects the bullet, and disabling its first collider (box
		// before circle) stops further hits.
		changeDirection = true;
		bounceDirection = direct;
		if (transform.position.x > playerObject.transform.position.x)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, 145));
		}
		else
		{
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, -145));
		}
		if(GetComponent<BoxCollider2D>() != null){
			GetComponent<BoxCollider2D>().enabled = false;
		}else
			if(GetComponent<CircleCollider2D>() != null){
			GetComponent<CircleCollider2D>().enabled = false;
		}
	}
	void Update(){

		// Removes the bullet once the main camera no longer sees its renderer.
		if (!rd.IsVisibleFrom(Camera.main))
		{
			Destroy(gameObject);
		}
		if (Time.timeScale == 0)
		{
			return;
		}
		transform.Translate(direct* speed * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D coll	)
	{
		if(coll.gameObject.tag == "Player"){
			coll.gameObject.GetComponent<PlayerController>().takeHit(damage);
			Destroy(gameObject);
		}
	}
}
