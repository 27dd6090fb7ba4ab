/*
 * Drives the player's plane during a level: drag-to-move input, turn sprites, damage and death,
 * respawn, item pickups and timed power-ups. Update runs each frame while
 * GameController.instance.isAlive is set; it moves the plane under the finger, refreshes the
 * health bar and ticks each active power-up's fire and expiry timers. takeHit and OnTriggerEnter2D
 * change health and the power-up flags. On death, takeHit clears the shared isAlive, allowToMove
 * and allowToShoot flags and schedules newLife or gameOver with Invoke. newLife drops an item for
 * each power-up held and tweens the plane back in, and the tween's finish callback ready sets
 * those flags again.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour {
	/// <summary>
	/// World-space distance from the touch point to the plane, taken when a touch starts, so
	/// dragging keeps the plane at the same spot relative to the finger instead of snapping it
	/// under the finger.
	/// </summary>
	private Vector3 offset;
	private Vector3 lastPos;
	/// <summary>
	/// Touch position in the previous drag frame; delta is the change since then, and the sign of
	/// its x picks the turn sprite.
	/// </summary>
	private Vector3 lastPosDelta;
	private Vector3 delta;
	/// <summary>
	/// Start indexes both arrays by plane type with entries 0 to 7, so each array needs an entry
	/// for every plane type that uses this script.
	/// </summary>
	public Sprite[] turnSpriteList;
	public Sprite[] turnSpriteListLeft;
	private Sprite turnSprite;
	private Sprite normalSprite;
	private Sprite turnSpriteLeft;
	public Transform fireballSpawn;
	public Transform sideBullet1Spawn;
	public Transform sideBullet2Spawn;
	public GameObject fireBallPrefab;
	public GameObject sideBulletPrefab;
	public GameObject superBulletPrefab;
	public GameObject wingman1;
	public GameObject wingman2;
	public GameObject playerRocketPrefab;
	private SpriteRenderer playerSpriteRender;
	private Vector3 targetBase;
	public GameObject explosion;
	public GameObject shield;
	private GameObject centerPoint;
	private GameObject bg2;

	/// <summary>
	/// Health added per health item, capped at maxHealth. The *_TIME fields here and below are
	/// durations in seconds, counted up with Time.deltaTime in Update.
	/// </summary>
	public float HP_BONUS = 25;
	public float SHIELD_TIME = 10;
	private float countTimeColorHit;
	private float countTimeShield;
	private float countTimeInvincible;
	public float INVINCIBLE_TIME = 10;
	private bool showHit;
	private bool headingToCenter;
	private bool headingToBase = false;

	private bool IS_SHIELD = false;
	private bool IS_INVINCIBLE = false;
	private bool IS_FIREBALL = false;
	private bool IS_SIDEBULLET = false;
	private bool IS_SUPERBULLET = false;
	private bool IS_WINGMAN = false;
	private bool IS_TRACKROCKET = false;

	/// <summary>
	/// Each weapon power-up pairs a lifetime counter with a fire-interval counter; for example, a
	/// fireball every 0.5 s for 20 s gives about 40 fireballs.
	/// </summary>
	public float FIREBALL_TIME = 20;
	private float fireBallDelay = 0.5f;
	private float fireBallTimeCount;
	private float fireBallCountDelay;
	public float SIDE_BULLET_TIME = 20;
	private float sideBulletDelay = 0.2f;
	private float sideBulletTimeCount;
	private float sideBulletDelayCount;
	public float TRACK_ROCKET_TIME = 20;
	private float trackRocketDelay = 1f;
	private float trackRocketTimeCount;
	private float trackRocketDelayCount;
	public float SUPER_BULLET_TIME = 20;
	private float superBulletDelay = 0.05f;
	private float superBulletTimeCount;
	private float superBulletDelayCount;
	/// <summary>
	/// Flips on each super bullet so that shots alternate 10 units left and right of fireballSpawn.
	/// </summary>
	private bool changeSuperBulletPos;
	public float WING_MAN_TIME = 3;
	private float wingManTimeCount;

	/// <summary>
	/// Player_Hawkeye fires defaultBulletLane + bulletUpgrade*2 lanes, so a cap of 2 gives 6 lanes
	/// with the default of 2 lanes.
	/// </summary>
	public int maxBulletUpgrate = 2;
	public int bulletUpgrade = 0;

	private TweenAlpha invincibleTween;
	private TweenPosition tweenPos;

	/// <summary>
	/// Time since the sprite was last chosen; the sprite is chosen again at most every 0.2 s.
	/// </summary>
	private float delayToChangeSprite;

	void Start () {
		
		bulletUpgrade = 0;
		bg2 = GameObject.FindGameObjectWithTag ("bg2");
		centerPoint = GameController.instance.lv1CenterPoint;
		invincibleTween = this.GetComponent<TweenAlpha> ();
		tweenPos = this.GetComponent<TweenPosition> (); 

		// Adds the capped special upgrade times 10 to the shared nuclear damage; for example, a
		// special of 3 adds 30. It is added to the existing value on each Start, not assigned.
		GameController.instance.nuclearDamage += (calculateUpgradeSpecial () * 10);

		// newLife runs here while every power-up flag is still false, so it drops no items; it
		// only refills health and plays the entry tween.
		newLife ();

		// The plane type is found by which plane component sits on the same object; if none
		// matches, both turn sprites stay null.
		if (GetComponent<Plane_ThunderBold> () != null) {
			turnSprite = turnSpriteList [0];
			turnSpriteLeft = turnSpriteListLeft [0];
		} else if (GetComponent<Player_Hurricane> () != null) {
			turnSprite = turnSpriteList [1];
			turnSpriteLeft = turnSpriteListLeft [1];
		} else if (GetComponent<Player_Spike> () != null) {
			turnSprite = turnSpriteList [2];
			turnSpriteLeft = turnSpriteListLeft [2];
		} else if (GetComponent<Player_Hawkeye> () != null) {
			turnSprite = turnSpriteList [3];
			turnSpriteLeft = turnSpriteListLeft [3];
		} else if (GetComponent<Player_KingKong> () != null) {
			turnSprite = turnSpriteList [4];
			turnSpriteLeft = turnSpriteListLeft [4];
		} else if (GetComponent<Player_Titan> () != null) {
			turnSprite = turnSpriteList [5];
			turnSpriteLeft = turnSpriteListLeft [5];
		} else if (GetComponent<Player_Wraith> () != null) {
			turnSprite = turnSpriteList [6];
			turnSpriteLeft = turnSpriteListLeft [6];
		} else if (GetComponent<Player_SpaceShip> () != null) {
			turnSprite = turnSpriteList [7];
			turnSpriteLeft = turnSpriteListLeft [7];
		}

		// normalSprite is read from the renderer's sprite at this point, and the plane returns to
		// it whenever it is not turning.
		playerSpriteRender = GetComponent<SpriteRenderer> ();
		normalSprite = playerSpriteRender.sprite;
	}

	/// <summary>
	/// Sets up the position tween, registers ready as its finish callback and replays it, with
	/// ResetToBeginning after PlayForward so that a tween that already ran starts over from
	/// fromPos.
	/// </summary>
	private void goToPos(Vector3 fromPos, Vector3 toPos, float duration, float delay){
		tweenPos.from = fromPos;
		tweenPos.to = toPos;
		tweenPos.AddOnFinished (ready);
		tweenPos.delay = delay;
		tweenPos.duration = duration;
		tweenPos.PlayForward ();
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning ();
	}

	/// <summary>
	/// Base special from UpgradeAttribute plus the bonus from GameConstant, capped at
	/// maxUpgradeSpecial; for example, a default of 2 plus 5 with a cap of 6 gives 6.
	/// </summary>
	private float calculateUpgradeSpecial(){
		float result = this.GetComponent<UpgradeAttribute>().defaultSpecial + GameConstant.getSpAdded();
		if(result >= GetComponent<UpgradeAttribute>().maxUpgradeSpecial){
			result = GetComponent<UpgradeAttribute>().maxUpgradeSpecial;
		}
			return result;
	}

	/// <summary>
	/// Respawns the plane: shows it, turns its collider back on and refills health. Each power-up
	/// still active at death is dropped as an item at the death spot, with a value passed per item
	/// kind, and one more item is dropped for any bullet upgrade.
	/// </summary>
	private void newLife(){		
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		GetComponent<PlayerAttribute>().health = GetComponent<PlayerAttribute> ().maxHealth;
		if (IS_FIREBALL == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 10);
		}
		if (IS_INVINCIBLE == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 47);
		}
		if (IS_SHIELD == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 57);
		}
		if (IS_SIDEBULLET == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 65);
		}
		if (IS_SUPERBULLET == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 75);
		}
		if (IS_TRACKROCKET == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 95);
		}
		if (IS_WINGMAN == true) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 85);
		}
		if (bulletUpgrade > 0) {
			GameController.instance.spawnItemWhenDie (this.transform.position, 30);
		}
		// Only then does the plane tween from the prepare position to the start position; ready()
		// runs when the tween finishes to give back movement and shooting.
		goToPos (GameController.instance.preparePos, GameController.instance.startPos, 0.5f, 0);
		// The flags are cleared only after the drops; in the reverse order no item would be
		// dropped. StopAllItem then hides the shield, ends the blink and sends the wingmen away.
		bulletUpgrade = 0;
		IS_WINGMAN = false;
		IS_TRACKROCKET = false;
		IS_SUPERBULLET = false;
		IS_SIDEBULLET = false;
		IS_SHIELD = false;
		IS_INVINCIBLE = false;
		IS_FIREBALL = false;
		StopAllItem ();
	}

	/// <summary>
	/// Tween finish callback: gives back movement and shooting and takes the touch baseline again,
	/// so a finger already down when the plane arrives does not throw the plane to where an earlier
	/// drag began.
	/// </summary>
	void ready(){
		GameController.instance.isAlive = true;
		GameController.instance.allowToMove = true;
		GameController.instance.allowToShoot = true;
		lastPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		lastPosDelta = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		offset = transform.position - lastPos;
	}

	/// <summary>
	/// Plays the alpha tween from 0 to 1 over 0.5 s as the invincibility blink; deactiveInvincible
	/// disables it through removeBlink and sets the color back to white.
	/// </summary>
	private void startBlink(){
		invincibleTween.from = 0;
		invincibleTween.to = 1;
		invincibleTween.delay = 0f;
		invincibleTween.duration = 0.5f;
		invincibleTween.PlayForward ();
		invincibleTween.enabled = true;
		invincibleTween.ResetToBeginning ();
	}

	private void removeBlink(){
		invincibleTween.enabled = false;
	}

	private void gameOver(){
		GameController.instance.showMissionFailedDialog ();
	}

	/// <summary>
	/// Default defense plus the bonus from GameConstant, capped at maxUpgradeDefense; takeHit
	/// subtracts it from each hit.
	/// </summary>
	private float calculateUpgradeDef(){
		float result = this.GetComponent<UpgradeAttribute>().defaultUpgradeDefense + GameConstant.getDefAdded();
		if(result >= GetComponent<UpgradeAttribute>().maxUpgradeDefense){
			result = GetComponent<UpgradeAttribute>().maxUpgradeDefense;
		}
		return result;
	}

	// take hit
	public void takeHit(float hit){
		// Shield and invincibility each block a hit before any change to health.
		if (IS_SHIELD == true) {
			return;
		}		
		if (IS_INVINCIBLE == true) {
			return;
		}
		// A second hit in the frame of death, after the collider went off, is no second death.
		if (GetComponent<BoxCollider2D> ().enabled == false) {
			return;
		}
		// Damage after defense is clamped to 1..10000, so even a weak hit costs 1 HP; for example,
		// a hit of 30 against defense 5 costs 25, and a hit of 3 against defense 5 costs 1.
		GetComponent<PlayerAttribute> ().health -= Mathf.Clamp (hit-calculateUpgradeDef(), 1, 10000);
		showHit = true;
		// On death the plane hides, its collider turns off, the explosion shows and the shared
		// flags stop Update's movement and the weapon scripts. With lives left, one life is spent
		// and newLife runs 0.5 s later; at 0 lives the failure dialog opens after 1 s.
		if (GetComponent<PlayerAttribute> ().health <= 0) {
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			explosion.SetActive (true);
			GameController.instance.isAlive = false;
			GameController.instance.allowToMove = false;
			GameController.instance.allowToShoot = false;
			if (GameController.instance.life > 0) {
				GameController.instance.life--;
				Invoke ("newLife", 0.5f);
			} else {
				Invoke ("gameOver", 1f);
			}
		}
	}

	/// <summary>
	/// Moves up at 600 units per second in local space; outside level 1, Update calls this every
	/// frame once the mission is complete.
	/// </summary>
	public void goForwardAfterBossDefeated(){
		transform.Translate (Vector3.up*Time.deltaTime*600);
	}

	void OnTriggerEnter2D(Collider2D other){		
		// A checkpoint starts the win sequence; Update reads headingToCenter once movement is no
		// longer allowed.
		if (other.tag.Equals ("CheckPoint")) {
			headingToCenter = true;			
			GameController.instance.winGame ();
		}
		if (other.gameObject.tag == "Enemy") {			
			// Contact with an enemy deals its collideDamage through takeHit, so shield,
			// invincibility and defense all apply.
			takeHit (other.gameObject.GetComponent<EnemyAttribute> ().collideDamage);
		}
		if (other.gameObject.tag == "item") {						
			// getItem is called first for every item, and then the type decides the effect.
			// Picking up a timed power-up that is already active sets its lifetime counter back to
			// 0, which gives it its full time again rather than adding time.
			other.gameObject.GetComponent<ItemController> ().getItem ();
			if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.Fireball) {
				IS_FIREBALL = true;
				fireBallTimeCount = 0;
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.HP) {
				// For example, 90 of 100 HP plus 25 gives 100.
				GetComponent<PlayerAttribute> ().health += HP_BONUS;
				if (GetComponent<PlayerAttribute> ().health > GetComponent<PlayerAttribute> ().maxHealth) {
					GetComponent<PlayerAttribute> ().health = GetComponent<PlayerAttribute> ().maxHealth;
				}
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.Invincible) {
				activeInvincible();			  
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.Life) {
				GameController.instance.life++;
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.Shield) {
				activeShield();
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.SideBullet) {
				IS_SIDEBULLET = true;
				sideBulletTimeCount = 0;
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.SuperGun) {
				IS_SUPERBULLET = true;
				superBulletTimeCount = 0;
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.TrackRocket) {
				IS_TRACKROCKET = true;
				trackRocketTimeCount = 0;
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.WingMan) {
				IS_WINGMAN = true;
				wingManTimeCount = 0;
				// Wingmen take the plane's current sprite before they fly in, and Update keeps
				// copying it to them as the plane turns.
				wingman1.GetComponent<SpriteRenderer> ().sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
				wingman1.GetComponent<WingMan> ().toMotherAirCraft ();
				wingman2.GetComponent<SpriteRenderer> ().sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
				wingman2.GetComponent<WingMan> ().toMotherAirCraft ();
			} else if (other.gameObject.GetComponent<ItemController> ().itemType == ItemController.ItemType.BulletUpgrade) {
				// Bullet upgrades stack up to maxBulletUpgrate and last until newLife clears them.
				bulletUpgrade++;
				if (bulletUpgrade >= maxBulletUpgrate) {
					bulletUpgrade = maxBulletUpgrate;
				}
			}
		}
	}
	/// <summary>
	/// The yellow tint and the blink last until Update's counter reaches INVINCIBLE_TIME.
	/// </summary>
	public void activeInvincible(){
		IS_INVINCIBLE = true;
		countTimeInvincible = 0;
		GetComponent<SpriteRenderer> ().color = Color.yellow;
		startBlink ();
	}
	private void deactiveInvincible(){
		IS_INVINCIBLE = false;
		GetComponent<SpriteRenderer> ().color = Color.white;
		removeBlink ();
	}

	private void activeShield(){
		// IS_SHIELD is what makes takeHit ignore hits; the counter starts over so that the shield
		// lasts SHIELD_TIME from this pickup.
		IS_SHIELD = true;
		countTimeShield = 0;
		shield.SetActive (true);
	}
	private void deactiveShield(){
		IS_SHIELD = false;
		shield.SetActive (false);
	}

	private void moveTo(Vector3 posision){
		// Each frame this covers 2*deltaTime of the remaining distance, so the plane eases in and
		// slows near the point; at 60 fps that is about 3% of the gap per frame.
		transform.position = Vector3.Lerp (transform.position, posision, Time.deltaTime*2);
	}

	private void startHeadToBase(){
		headingToBase = true;
	}

	private void animHeadToBase(){
		// Same easing toward targetBase while the scale shrinks toward 0.7, with z scale going
		// toward 0.
		transform.position = Vector3.Lerp (transform.position, targetBase, Time.deltaTime * 2f);
		transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (0.7f, 0.7f, 0), 2*Time.deltaTime);
	}
	void Update () {
		// While time is stopped, input is ignored and no power-up fires or expires.
		if (Time.timeScale == 0) {
			return;
		}
		if (GameController.instance.isAlive) {
			// For example, 40 of 160 HP fills a quarter of the bar.
			GameController.instance.playerHealthUI.fillAmount = GetComponent<PlayerAttribute>().health/GetComponent<PlayerAttribute> ().maxHealth;				
			if (GameController.instance.allowToMove) {					
				
				// A new touch only records the baseline; the plane moves on later frames while the
				// button stays held.
				if (Input.GetMouseButtonDown (0)) {
					lastPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					lastPosDelta = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					offset = transform.position - lastPos;
				} else if (Input.GetMouseButton (0)) {
					delta = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastPosDelta;
					transform.position = Camera.main.ScreenToWorldPoint (Input.mousePosition) + offset;
					// Keeps the plane inside the play area: x between entries 0 and 1 and y
					// between entries 3 and 2 of the boundary array, with z set to 0.
					transform.position = new Vector3 (Mathf.Clamp (transform.position.x,
						GameController.instance.boundaryLeftRighTopBot [0],
						GameController.instance.boundaryLeftRighTopBot [1]),
						Mathf.Clamp (transform.position.y,
							GameController.instance.boundaryLeftRighTopBot [3],
							GameController.instance.boundaryLeftRighTopBot [2]),
						0);
					lastPosDelta = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				}

				// Every 0.2 s the sign of the last drag delta picks the sprite. After a turn
				// sprite is shown, delta is zeroed, so if the finger stops, the next check goes
				// back to normalSprite. The wingmen then copy the chosen sprite.
				delayToChangeSprite += Time.deltaTime;
				if (delayToChangeSprite > 0.2f) {
					if (delta.x < 0) {// Left
						delayToChangeSprite = 0;
						playerSpriteRender.flipX = false;
						playerSpriteRender.sprite = turnSpriteLeft;
						delta = Vector3.zero;
					} else if (delta.x > 0) { //Right
						delayToChangeSprite = 0;
						playerSpriteRender.flipX = false;
						playerSpriteRender.sprite = turnSprite;
						delta = Vector3.zero;
					} else {
						delayToChangeSprite = 0;
						playerSpriteRender.flipX = false;
						playerSpriteRender.sprite = normalSprite;
					}
					wingman1.GetComponent<SpriteRenderer> ().sprite = playerSpriteRender.sprite;
					wingman1.GetComponent<SpriteRenderer> ().flipX = playerSpriteRender.flipX;
					wingman2.GetComponent<SpriteRenderer> ().sprite = playerSpriteRender.sprite;
					wingman2.GetComponent<SpriteRenderer> ().flipX = playerSpriteRender.flipX;
				}
			} else {
				// With movement off while still alive, level 1 plays the win flight. If bg2 was
				// found in Start, the target is set once at the center point's x and the airport's
				// y, and the plane eases there while shrinking. Otherwise, after a checkpoint, it
				// eases to the center point. Other levels fly straight up once the mission is
				// complete.
				if (GameController.instance.selectedLevel == 1) {
					playerSpriteRender.flipX = false;
					playerSpriteRender.sprite = normalSprite;
					if (bg2 != null) {
						if (!headingToBase) {
							headingToBase = true;
							targetBase = new Vector3 (centerPoint.transform.position.x, 
								GameController.instance.airPort.transform.position.y, 0);
						}
					}
					if (headingToCenter && !headingToBase) {
						moveTo (centerPoint.transform.position);
					}
					if (headingToBase) {
						animHeadToBase ();
					}
				} else {
					if (GameController.instance.missionComplete == true) {						
						playerSpriteRender.flipX = false;
						playerSpriteRender.sprite = normalSprite;
						goForwardAfterBossDefeated ();
					}
				}			
			}
			// Hit flash: the plane stays red for just over 0.1 s after takeHit, then turns white.
			if (showHit == true) {
				countTimeColorHit += Time.deltaTime;
				gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
				if (countTimeColorHit > 0.1f) {
					countTimeColorHit = 0;
					showHit = false;
					gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
				}
			}
			if (IS_SHIELD == true) {
				countTimeShield += Time.deltaTime;
				if (countTimeShield >= SHIELD_TIME) {					
					countTimeShield = 0;					
					deactiveShield ();
				}
			}
			if (IS_INVINCIBLE == true) {
				countTimeInvincible += Time.deltaTime;
				if (countTimeInvincible >= INVINCIBLE_TIME) {					
					countTimeInvincible = 0;
					deactiveInvincible ();
				}
			}
			// The interval and lifetime counters run together; the fireball fires every 0.5 s and
			// stops after FIREBALL_TIME.
			if (IS_FIREBALL == true) {
				fireBallCountDelay += Time.deltaTime;
				fireBallTimeCount += Time.deltaTime;
				if (fireBallCountDelay >= fireBallDelay) {
					GameObject fireball =  Instantiate (fireBallPrefab, fireballSpawn.position, Quaternion.identity);
					fireBallCountDelay = 0;
				}
				if (fireBallTimeCount >= FIREBALL_TIME) {
					IS_FIREBALL = false;
					fireBallTimeCount = 0;
				}
			}
			if (IS_SIDEBULLET == true) {
				sideBulletDelayCount += Time.deltaTime;
				sideBulletTimeCount += Time.deltaTime;
				if (sideBulletDelayCount >= sideBulletDelay) {
					// Two side bullets every 0.2 s, from their own spawn points, rotated +90 and
					// -90 degrees about z.
					GameObject sideBullet1 = Instantiate (sideBulletPrefab, sideBullet1Spawn.position, Quaternion.Euler (new Vector3 (0, 0, 90)));
					GameObject sideBullet2 = Instantiate (sideBulletPrefab, sideBullet2Spawn.position, Quaternion.Euler (new Vector3 (0, 0, -90)));
					sideBulletDelayCount = 0;
				}
				if (sideBulletTimeCount >= SIDE_BULLET_TIME) {
					IS_SIDEBULLET = false;
					sideBulletTimeCount = 0;
				}
			}
			if (IS_TRACKROCKET == true) {
				trackRocketDelayCount += Time.deltaTime;
				trackRocketTimeCount += Time.deltaTime;
				if (trackRocketDelayCount >= trackRocketDelay) {
					// One rocket a second from the plane's center, rotated -150 degrees about z.
					GameObject playerRocket = Instantiate (playerRocketPrefab, transform.position, Quaternion.Euler (new Vector3 (0, 0, -150)));
					trackRocketDelayCount = 0;
				}
				if (trackRocketTimeCount >= TRACK_ROCKET_TIME) {
					IS_TRACKROCKET = false;
					trackRocketTimeCount = 0;
				}
			}
			if (IS_SUPERBULLET == true) {
				superBulletDelayCount += Time.deltaTime;
				superBulletTimeCount += Time.deltaTime;
				if (superBulletDelayCount >= superBulletDelay) {
					// Shots alternate 10 units left and right of fireballSpawn; at one shot per
					// 0.05 s, each side gets about 10 shots a second.
					if (changeSuperBulletPos == true) {
						GameObject superBullet = Instantiate (superBulletPrefab, fireballSpawn.position+new Vector3(-10,0,0), Quaternion.identity);
						changeSuperBulletPos = false;
					} else {
						GameObject superBullet = Instantiate (superBulletPrefab, fireballSpawn.position+new Vector3(10,0,0), Quaternion.identity);
						changeSuperBulletPos = true;
					}
					superBulletDelayCount = 0;
				}
				if (superBulletTimeCount >= SUPER_BULLET_TIME) {
					superBulletTimeCount = 0;
					IS_SUPERBULLET = false;
				}
			}
			// Wingmen have no fire timer here; after WING_MAN_TIME both are sent away with
			// dispatch.
			if (IS_WINGMAN == true) {
				wingManTimeCount += Time.deltaTime;
				if (wingManTimeCount >= WING_MAN_TIME) {
					wingManTimeCount = 0;
					IS_WINGMAN = false;
					wingman1.GetComponent<WingMan> ().dispatch ();
					wingman2.GetComponent<WingMan> ().dispatch ();
				}
			}
		}
	}

	/// <summary>
	/// Ends every power-up at once and sends both wingmen away; newLife calls it, and it is public
	/// for other callers. Bullet upgrades are left as they are.
	/// </summary>
	public void StopAllItem() {
		countTimeShield = 0;
		deactiveShield ();
		countTimeInvincible = 0;
		deactiveInvincible ();
		IS_FIREBALL = false;
		fireBallTimeCount = 0;
		IS_SIDEBULLET = false;
		sideBulletTimeCount = 0;
		IS_TRACKROCKET = false;
		trackRocketTimeCount = 0;
		IS_SUPERBULLET = false;
		IS_WINGMAN = false;
		wingman1.GetComponent<WingMan> ().dispatch ();
		wingman2.GetComponent<WingMan> ().dispatch ();
	}
}
