/*
 * Holds an enemy's health, contact damage and score, scales them to the chosen level or endless
 * round, and applies hits. takeHit lowers health and flags a red flash that Update draws and
 * clears. At zero health it dispatches by component type or GameObject name to the matching part's
 * break method; otherwise it hides the sprite and collider, shows the explosion and advances the
 * item-drop counter on GameController. Score is added to GameController's total once per enemy,
 * and the score popup is shown upright.
 */
using UnityEngine;

public class EnemyAttribute : MonoBehaviour {

    public float health = 20;
    public float collideDamage = 5;
    public float score = 50;
    public bool allowTakeDamage = true;
    public float maxHealth;
    public GameObject explosion;
    public GameObject scorePointUI;
    public GameObject propeller;
    /// <summary>
    /// Seconds the current red hit flash has lasted; it is reset once the flash ends.
    /// </summary>
    private float countTimeColorHit = 0;
    private bool showHit = false;

    public GameObject laser;
    private SpriteRenderer sp;

    /// <summary>
    /// Extra renderers that turn red and back together with the main sprite during the hit flash.
    /// </summary>
    public SpriteRenderer[] spMore;

	/// <summary>
	/// Scales stats once from the stored level. Below 2000 health and outside endless (level 0), level 5
	/// turns 20 health into 26 and 50 score into 65. At 2000 or more on any level, health scales by
	/// endless round: round 3 turns 2000 into 6000, and score is unchanged. In endless, health
	/// below 2000 is kept and only score scales by round. maxHealth is set in every branch for the
	/// ratio in takeHit.
	/// </summary>
	void Start () {
        int selectedLevel = GameConstant.getLevelSelected();
        if(health < 2000 && selectedLevel != 0)
        {
            health = health + GameConstant.rateHealthByLevel * selectedLevel * health;
            // Only score is rounded. Health keeps its fraction, so 25 health at level 3 becomes 25
            // + 0.18 × 25 = 29.5.
            score = Mathf.RoundToInt(score + GameConstant.rateHealthByLevel * selectedLevel * score);
            maxHealth = health;
        }
        else if(health >= 2000){
            // Subtracting 1 from roundEndless means round 1 leaves boss health unchanged.
            health = health + GameConstant.rateHealthBossByLevel * (GameController.instance.roundEndless-1)* health;
            maxHealth = health;
        }
        else if(health < 2000 && selectedLevel == 0)
        {
            maxHealth = health;
            score = Mathf.RoundToInt(score + GameConstant.rateHealthByLevel * (GameController.instance.roundEndless - 1) * score);
        }

        // Update reads sp's color without a null check, so the object needs a SpriteRenderer.
        sp = GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// Does nothing while allowTakeDamage is off. Health is clamped to 0 on death. A later call
    /// after death runs the death branch again, but the score is still added only once.
    /// </summary>
    public void takeHit(float hit)
    {
        if (!allowTakeDamage) return;
        health -= hit;
        showHit = true;
        // With maxHealth 1000, a hit that leaves 300 gives a ratio of 0.3 and switches the sprite.
        // Every later hit that leaves the boss alive at or below 30% calls it again.
        if (this.gameObject.name.Equals("GunBossLevel10") && health > 0 && health/ maxHealth <= 0.3f)
        {
            this.gameObject.GetComponent<Gunshoot>().ChangeSprite30();
        }
        if (this.gameObject.name.Equals("GunBossLevel11"))
        {
            this.gameObject.GetComponent<GunLevel11>().HealthBarUpdate();
        } 
        if (health <= 0)
        {
            health = 0;
            if (AudioManager.instance)
            {
                AudioManager.instance.playEnemyExlodeSound();
            }

            // Tanks keep their sprite visible because their destroyed() swaps in the blown sprite.
            // Their laser, if any, is turned off.
            if (this.gameObject.GetComponent<Tank01>() != null)
            {
                this.gameObject.GetComponent<Tank01>().destroyed();
                sp.enabled = true;
                explosion.SetActive(true);
                if (laser)
                {
                    laser.SetActive(false);
                }
            }
            else if (this.gameObject.GetComponent<Tank02>() != null)
            {
                this.gameObject.GetComponent<Tank02>().destroyed();
                sp.enabled = true;
                explosion.SetActive(true);
                if (laser)
                {
                    laser.SetActive(false);
                }
            } else if (this.gameObject.name.Equals("BossLevel3Tail"))
            {
                this.gameObject.GetComponent<BossLevel3Tail>().brokenTail();
            }
            else if(this.gameObject.name.Equals("BossLevel3LeftWing"))
            {
                this.gameObject.GetComponent<BossLevel3LeftWing>().brokenWing();
            } 
            else if (this.gameObject.name.Equals("BossLevel3RightWing"))
            {
                this.gameObject.GetComponent<BossLevel3RightWing>().brokenWing();
            }
            else if (this.gameObject.name.Equals("bossLevel4Tail"))
            {
                this.gameObject.GetComponent<BossLevel4Tail>().brokenTail();
            }
            else if (this.gameObject.name.Equals("bossLevel4Body"))
            {
                this.gameObject.GetComponent<BossLevel4Body>().brokenBody();
            }
            else if (this.gameObject.name.Equals("bossLevel5Tail"))
            {
                this.gameObject.GetComponent<BossLevel5Tail>().brokenTail();
            }
            else if (this.gameObject.name.Equals("bossLevel5LeftWing"))
            {
                this.gameObject.GetComponent<BossLevel5LeftWing>().brokenWing();
            }
            else if (this.gameObject.name.Equals("bossLevel5RightWing"))
            {
                this.gameObject.GetComponent<BossLevel5RightWing>().brokenWing();
            }
            else if (this.gameObject.name.Equals("bossLevel6Body"))
            {
                this.gameObject.GetComponent<BossLevel6Body>().brokenBody();
            }
            else if (this.gameObject.name.Equals("bossLevel7Gun"))
            {
                this.gameObject.GetComponent<BossLevel7Turret>().destroyed();
            }
            else if (this.gameObject.name.Equals("bossLevel8Body"))
            {
                this.gameObject.GetComponent<BossLevel8Body>().disableBody();
            }
            else if (this.gameObject.name.Equals("GunBossLevel10"))
            {
                this.gameObject.GetComponent<Gunshoot>().destroyed();
            }
            else if (this.gameObject.name.Equals("GunBossLevel10X"))
            {
                this.gameObject.GetComponent<Gunshoot>().destroyed();
            }
            else if (this.gameObject.name.Equals("GunBossLevel11"))
            {
                this.gameObject.GetComponent<GunLevel11>().destroyed();
            }
            else
            {
                // Default death for ordinary enemies: hide the sprite, stop colliding, then show
                // the explosion.
                if(sp)
                    sp.enabled = false;
                if (this.gameObject.GetComponent<BoxCollider2D>() != null)
                {
                    this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
                if (explosion)
                    explosion.SetActive(true);
                GameController.instance.enemyDestroyedCount++;
                // With enemyNeededToSpawnItem set to 10, the tenth kill spawns an item here and
                // restarts the count at 0.
                if (GameController.instance.enemyDestroyedCount >= GameController.instance.enemyNeededToSpawnItem)
                {
                    GameController.instance.enemyDestroyedCount = 0;
                    GameController.instance.spawnItem(this.transform.position);
                }
            }
            if (propeller != null)
            {
                propeller.SetActive(false);
            }
            // haveAddScore stops repeated lethal hits from adding the score more than once.
            if (!haveAddScore)
            {
                GameController.instance.totalScore += score;
                haveAddScore = true;
            }
            if(scorePointUI != null)
            {
                // Identity rotation keeps the popup upright even when the enemy itself is rotated.
                scorePointUI.transform.rotation = Quaternion.identity;
                scorePointUI.SetActive(true);
            }
        }
    }
    bool haveAddScore = false;

    /// <summary>
    /// Passes the whole remaining health as the hit, so contact kills the enemy and awards its
    /// score, unless damage is disabled.
    /// </summary>
    public void collideWithPlayer()
    {
        if (!allowTakeDamage) return;
        takeHit(health);
    }

    void Update()
    {
        // The flash lasts until more than 0.1 s has built up, then sp and spMore return to white.
        // A hit during a flash does not restart the timer.
        if (showHit)
        {
            countTimeColorHit += Time.deltaTime;
            sp.color = Color.red;
            if(spMore.Length > 0)
            {
                for(int i =0; i < spMore.Length; i++)
                {
                    spMore[i].color = Color.red;
                }
            }

            if(countTimeColorHit > 0.1f)
            {
                countTimeColorHit = 0;
                showHit = false;
                sp.color = Color.white;
                if (spMore.Length > 0)
                {
                    for (int i = 0; i < spMore.Length; i++)
                    {
                        spMore[i].color = Color.white;
                    }
                }
            }
        }

        // While the enemy is dead, the popup is re-shown and its rotation reset every frame, so it
        // stays upright even if something rotates it.
        if (health <= 0 && scorePointUI != null)
        {
            scorePointUI.transform.rotation = Quaternion.identity;
            scorePointUI.SetActive(true);
        }
    }
}
