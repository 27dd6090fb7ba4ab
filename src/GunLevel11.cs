/*
 * Drives one gun of a boss through a hidden start pose, an entry animation and an endless firing
 * loop, with gunID choosing the behaviour in every switch. Start records the position and calls
 * StateStart to hide, offset or shrink the gun. When StartActive is set, Update runs
 * AnimationStart once, and its iTween tween or delay ends in StateAnim. StateAnim records the
 * settled position in posStartShoot and starts Shoot, which reschedules itself and schedules
 * DeActiveFireStack to undo each muzzle flash and recoil. destroyed reports to the boss script and
 * cancels the loop.
 */
using UnityEngine;

public class GunLevel11 : MonoBehaviour
{
	/// <summary>
	/// Selects the start pose, entry animation and firing style; values 0 to 10 are handled, and
	/// StateStart changes something only for 0, 1, 2, 4, 5, 6, 7 and 8.
	/// </summary>
	public int gunID;
	public GameObject[] bullets;
	/// <summary>
	/// Found once in Start by the Player tag and read every frame while canRotationToTarget is set,
	/// so an object with that tag must exist when Start runs.
	/// </summary>
	Transform target;
	float rotationZ;
	Vector3 targetDir;
	public float rotateSpeedToTarget=1;
	public bool canRotationToTarget;
	/// <summary>
	/// Muzzle flash objects, hidden in Start, shown by each Shoot and hidden again 0.1 seconds
	/// later by DeActiveFireStack.
	/// </summary>
	public GameObject[] fireStack;
	/// <summary>
	/// Seconds between volleys; guns 5 and 6 also wait half of it before their first shot.
	/// </summary>
	public float delayShoot = 1f;
	public GameObject explosive;
	public Transform[] spawnShoot;
	/// <summary>
	/// Set from outside or in the inspector to start the gun; Update clears it at once, so
	/// AnimationStart runs only once for each time it is set.
	/// </summary>
	public bool StartActive;
	/// <summary>
	/// Local position the recoil tweens move around; set in Start and overwritten in StateAnim once
	/// the entry tween has placed the gun.
	/// </summary>
	Vector2 posStartShoot;
	BossHesManAppearEffect bossMain;
	SpriteRenderer sp;
	public Sprite breakerSprite;
	public Transform healthBar;
	EnemyAttribute enemyAttribute;
	float currentRateHealth=1f;

	void Start ()
	{
		// The boss script found here is the one told in destroyed.
		bossMain = FindObjectOfType<BossHesManAppearEffect> ();
		enemyAttribute = GetComponent<EnemyAttribute> ();
		if (healthBar) {
			healthBar.gameObject.SetActive (false);
		}
		sp = GetComponent<SpriteRenderer> ();

		posStartShoot = transform.localPosition;
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		for (int i = 0; i < fireStack.Length; i++) {
			fireStack [i].SetActive (false);
		}
		// Puts the gun in its pre-entry state before AnimationStart can run, since Update acts
		// only once StartActive is set.
		StateStart ();
	}

	void StateStart ()
	{
		// Guns 0, 6 and 7 become fully transparent and fade in later, 1 and 2 shift 38 local units
		// sideways, 4 and 5 shift 45 units and drop to sorting order 0, and 8 shrinks to zero
		// scale; other IDs keep their placed pose.
		switch (gunID) {
		case 0:
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
			break;
		case 1:
			transform.localPosition = new Vector2 (transform.localPosition.x + 38, transform.localPosition.y);
			break;
		case 2:
			transform.localPosition = new Vector2 (transform.localPosition.x - 38, transform.localPosition.y);
			break;
		case 4:
			transform.localPosition = new Vector2 (transform.localPosition.x - 45, transform.localPosition.y);
			GetComponent<SpriteRenderer> ().sortingOrder = 0;
			break;
		case 5:
			transform.localPosition = new Vector2 (transform.localPosition.x + 45, transform.localPosition.y);
			GetComponent<SpriteRenderer> ().sortingOrder = 0;
			break;
		case 6:
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
			break;

		case 7:
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
			break;

		case 8:
			transform.localScale = Vector2.zero;
			break;
		}
	}

	public void HealthBarUpdate(){
		if (enemyAttribute && healthBar) {
			healthBar.gameObject.SetActive (true);
			// The bar's x scale is the remaining health fraction, e.g. health 30 of maxHealth 60
			// gives a bar at half width.
			currentRateHealth = enemyAttribute.health / enemyAttribute.maxHealth;
			healthBar.localScale = new Vector2 (currentRateHealth, 1f);
			// Cancelling first restarts the 0.1 second timer, so the bar stays visible while hits
			// keep coming and hides 0.1 seconds after the last one.
			CancelInvoke ("DisableHealthBar");
			Invoke ("DisableHealthBar", .1f);
		}
	}
	void DisableHealthBar(){
		if (healthBar) {
			healthBar.gameObject.SetActive (false);
		}
	}
	void Update ()
	{
		if (StartActive) {	
			StartActive = false;
			AnimationStart ();
		}
		if (canRotationToTarget) {
			TargetDetected ();

		}
	}

	void TargetDetected ()
	{
		targetDir = target.position - transform.position;
		// Adding 90 degrees aims the gun's local down axis at the player: with the player straight
		// below, atan2 gives -90 and the target angle is 0.
		rotationZ = Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg;
		// Each frame Lerp closes a fraction of the remaining turn equal to rotateSpeedToTarget
		// times the frame time, e.g. 1 × 0.02 s closes 2 percent, so the gun eases toward the
		// player; a product of 1 or more snaps straight to it.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.AngleAxis (rotationZ + 90, Vector3.forward), rotateSpeedToTarget * Time.deltaTime);
	}

	void AnimationStart ()
	{
		// The gun becomes damageable from the moment its entry animation starts.
		GetComponent<EnemyAttribute> ().allowTakeDamage = true;
		// Each branch ends in StateAnim: through the iTween oncomplete callback after 1 second,
		// directly for gun 3, or by Invoke after 1 second for guns 9 and 10.
		switch (gunID) {
		case 0:	
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1f, "time", 1.0f, "onupdate", (System.Action<object>)((a) => {
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, (float)a);
			}), "oncomplete", "StateAnim"));
			break;
		case 1:	
					
			// The tweened value is the absolute local x, here moving from -38 to -76 over 1 second
			// while y is held at the value recorded in Start.
			iTween.ValueTo (gameObject, iTween.Hash ("from", -38f, "to", -38 * 2f, "time", 1.0f, "onupdate", (System.Action<object>)((x) => {
				transform.localPosition = new Vector2 ((float)x, posStartShoot.y);
			}), "oncomplete", "StateAnim"));
			break;
		case 2:	
			// Slides local x from 36 to 74.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 38 - 2f, "to", 76 - 2f, "time", 1.0f, "onupdate", (System.Action<object>)((x) => {
				transform.localPosition = new Vector2 ((float)x, posStartShoot.y);
			}), "oncomplete", "StateAnim"));
			break;
		case 3:	

			StateAnim ();
			break;
		case 4:	
			// Slides local x from 14 to 59, a span of 45 units.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 45 - 31f, "to", 45 + (45 - 31f), "time", 1.0f, "onupdate", (System.Action<object>)((x) => {
				transform.localPosition = new Vector2 ((float)x, posStartShoot.y);
			}), "oncomplete", "StateAnim"));
			break;
		case 5:	
			// Slides local x from -16 to -61.
			iTween.ValueTo (gameObject, iTween.Hash ("from", -16f, "to", -61f, "time", 1.0f, "onupdate", (System.Action<object>)((x) => {
				transform.localPosition = new Vector2 ((float)x, posStartShoot.y);
			}), "oncomplete", "StateAnim"));
			break;
		case 6:	
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1f, "time", 1.0f, "onupdate", (System.Action<object>)((a) => {
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, (float)a);
			}), "oncomplete", "StateAnim"));
			break;

		case 7:	
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1f, "time", 1.0f, "onupdate", (System.Action<object>)((a) => {
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, (float)a);
			}), "oncomplete", "StateAnim"));
			break;
		case 8:	
			// Grows the gun from zero scale to full size; StateAnim then starts firing while the
			// two looping spins below continue.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1f, "time", 1.0f, "onupdate", (System.Action<object>)((a) => {
				transform.localScale = ((float)a * Vector2.one);
			}), "oncomplete", "StateAnim"));
			// Spins the gun body one full turn every 10 seconds, without end.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 360f, "time", 10f, 
				"looptype", iTween.LoopType.loop, "onupdate", (System.Action<object>)((a) => {
					transform.eulerAngles = new Vector3 (0, 0, (float)a);
				})));
			// The child named gunGround has its world angle driven the other way at the same rate,
			// so it turns against the body.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", -360f, "time", 10f, 
				"looptype", iTween.LoopType.loop, "onupdate", (System.Action<object>)((a) => {
					transform.FindChild ("gunGround").eulerAngles = new Vector3 (0, 0, (float)a);
				})));
			break;
		case 9:	
					Invoke ("StateAnim", 1f);
			break;
		case 10:	
					Invoke ("StateAnim", 1f);
			break;
		}
	}

	void StateAnim ()
	{
		// Recording the settled position here keeps the recoil tweens in Shoot and
		// DeActiveFireStack centred on where the entry animation left the gun, not where Start
		// found it.
		posStartShoot = transform.localPosition;
		switch (gunID) {
		case 0:
			// Gun 0 begins tracking the player only after its fade-in completes.
			canRotationToTarget = true;
			Shoot ();
			break;
		case 1:	
			Shoot ();
			break; 
		case 2:	
			Shoot ();
			break;
		case 3:	
			Shoot ();
			break; 
		case 4:	
			// Guns 4 and 5 had sorting order 0 during their slide and are raised to 2 once in
			// place.
			GetComponent<SpriteRenderer> ().sortingOrder = 2;
			Shoot ();
			break;
		case 5:	
			GetComponent<SpriteRenderer> ().sortingOrder = 2;
			// Half a delay, e.g. 0.5 seconds for delayShoot 1, puts the first shot out of step
			// with guns that fire at once.
			Invoke ("Shoot", delayShoot / 2);
			break;
		case 6:	
			Invoke ("Shoot", delayShoot / 2);
			break;
		case 7:	
			Shoot ();
			break;
		case 8:	
			Shoot ();
			break;
		case 9:	
			Shoot ();
			break;
		case 10:	
			Shoot ();
			break;
		}
	}

	/// <summary>
	/// Fires one volley from every spawn point and reschedules itself every delayShoot seconds; the
	/// loop lasts until the gun is destroyed.
	/// </summary>
	void Shoot ()
	{
		// Each branch spawns one copy of bullets[0] per spawn point, destroyed after 3 seconds,
		// flashes fireStack and schedules DeActiveFireStack and the next Shoot; the branches
		// differ only in recoil and bullet orientation.
		switch (gunID) {
		case 0:

			for (int i = 0; i < spawnShoot.Length; i++) {
				// Guns 0 to 7 orient bullets by the gun's own rotation, so gun 0's bullets follow
				// its tracking.
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 1:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			// Recoil for guns 1, 2, 4 and 5: the gun rises 5 local units above posStartShoot in
			// 0.1 seconds, and DeActiveFireStack tweens it back down over the next 0.1 seconds.
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y, "to", posStartShoot.y + 5, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 2:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y, "to", posStartShoot.y + 5, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 3:

			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 4:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y, "to", posStartShoot.y + 5, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 5:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y, "to", posStartShoot.y + 5, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 6:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}

			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 7:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, transform.rotation) as GameObject;
				// Gun 7's bullets are parented to their spawn point, so they move with it until
				// destroyed.
				bullet.transform.SetParent (spawnShoot [i]);
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		case 8:
			for (int i = 0; i < spawnShoot.Length; i++) {
				// Guns 8, 9 and 10 orient each bullet by its spawn point's rotation, so gun 8's
				// bullets fan out with its spin.
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, spawnShoot [i].rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;

		case 9:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, spawnShoot [i].rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;

		case 10:
			for (int i = 0; i < spawnShoot.Length; i++) {
				GameObject bullet = GameObject.Instantiate (bullets [0], spawnShoot [i].position, spawnShoot [i].rotation) as GameObject;
				Destroy (bullet, 3f);
			}
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (true);
			}
			Invoke ("DeActiveFireStack", .1f);
			Invoke ("Shoot", delayShoot);
			break;
		}
	}

	void DeActiveFireStack ()
	{
		// Runs 0.1 seconds after each volley; every branch hides fireStack, and guns 1, 2, 4 and 5
		// also tween back from the recoil height to posStartShoot.
		switch (gunID) {
		case 0:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 1:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y + 5, "to", posStartShoot.y, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			break;
		case 2:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y + 5, "to", posStartShoot.y, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			break;
		case 3:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 4:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y + 5, "to", posStartShoot.y, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			break;
		case 5:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			iTween.ValueTo (gameObject, iTween.Hash ("from", posStartShoot.y + 5, "to", posStartShoot.y, "time", 0.1f, "onupdate", (System.Action<object>)((y) => {
				transform.localPosition = new Vector2 (posStartShoot.x, (float)y);
			}))); 
			break;
		case 6:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 7:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 8:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 9:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		case 10:
			for (int i = 0; i < fireStack.Length; i++) {
				fireStack [i].SetActive (false);
			}
			break;
		}
	}


	public void destroyed ()
	{
		// The boss script found in Start is told first, before the gun's own state changes.
		bossMain.GunControl (this);
		// Shows the explosion object and, when both the renderer and breakerSprite exist, swaps in
		// the broken sprite.
		explosive.SetActive (true);
		if (sp && breakerSprite) {
			sp.sprite = breakerSprite;
		}
		// Disabling the component does not cancel pending Invoke calls, so the firing loop is
		// cancelled here.
		CancelInvoke ("StateAnim");
		CancelInvoke ("Shoot");
		// Disabling the component stops Update, so tracking ends; a pending DeActiveFireStack is
		// not cancelled and still hides the flash, and the collider is turned off so the gun
		// cannot be hit again.
		this.enabled = false;
		GetComponent<Collider2D> ().enabled = false;
	}
}
