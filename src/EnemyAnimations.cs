/*
 * Reacts to the player's blows on one enemy. OnTriggerEnter reads the static attack flags on
 * MoveMentScript and the touching collider's tag to pick a hit type, spawns blood and plays a hit
 * or death animation from the health that HealthScript holds before this blow. Then, only if the
 * matching attack flag is set, it subtracts the damage and clears that flag, so one swing hurts
 * once. Every death path disables the enemy's controller and colliders, counts one in
 * EnemiesLeftScript.EnemyDead, frees the enemy's spawn direction in EnemyPosAllocation and
 * destroys the root object 2.5 seconds later. Update runs timers that set several flags back after
 * fixed delays.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnimations : MonoBehaviour
{
    /// <summary>
    /// Set true on every death path, before the root object is destroyed.
    /// </summary>
    public bool enemy_Dead; 
    public Animator enemyAnimator;
    public bool gotPunched;
    public bool gotKickedFront;
    public bool gotKickedBack;
    public bool got2Punch;
    /// <summary>
    /// Stays true for 1.5 seconds after a hit, through the gotHitByPlayer coroutine started from
    /// Update.
    /// </summary>
    public bool GotHit;
    public HealthScript myHealth;
    private int animRandomValue;
    private int tempHealth;
    private int tempMaxHealth;
    public bool executeOnlyOnce;
    public EnemyMovement movementObj;
    private bool kickedFrontLeg, kickedBackLeg;
    public GameObject shadowProjector;
    public GameObject bloodParticle;
    public Transform particleHeadPos, particleAbdomenPos;
    SoundPlayScript soundObject;

    void Start()
    {
        resetValues();
        soundObject = SoundPlayScript.Instance;
    }

    void OnEnable()
    {
        resetValues();
    } 

    void resetValues()
    {
        // Runs from both OnEnable and Start; OnEnable comes first, so on first activation the
        // values are reset twice.
        enemy_Dead = false;
        enemyAnimator = GetComponent<Animator> ();
		gotPunched = false;
		got2Punch = false;
        gotKickedFront = false;
        gotKickedBack = false;
        myHealth = transform.root.GetComponent<HealthScript>();
        executeOnlyOnce = true;
        movementObj = transform.root.GetComponent<EnemyMovement>();
        // These later assignments win, so both kick flags end up true after a reset.
        gotKickedBack = true;
        gotKickedFront = true;
        GotHit = false;
    }

    void Update()
    {
        if (GotHit)
        {
            // While the flag is set, a new coroutine starts every frame, so several run at once;
            // the first to finish clears the flag 1.5 seconds after the hit.
            StartCoroutine(gotHitByPlayer());
        }

        if (!executeOnlyOnce)
        {
            StartCoroutine(changeBoolValue());
        }

        // kickedFrontLeg and kickedBackLeg start false, so for the first second coroutines pile up
        // here until one of them sets the flag true.
        if (!kickedFrontLeg)
        {
            StartCoroutine(changeKickValue());
        }

        if (!kickedBackLeg)
        {
            StartCoroutine(changeBackKickValue());
        }
    }

    IEnumerator changeKickValue()
    {
        yield return new WaitForSeconds(1.0f);
        kickedFrontLeg = true;
    }

    IEnumerator changeBackKickValue()
    {
        yield return new WaitForSeconds(1.0f);
        kickedBackLeg = true;
    }

    IEnumerator changeBoolValue()
    {
        yield return new WaitForSeconds(0.2f);
        executeOnlyOnce = true;
    }

    IEnumerator gotHitByPlayer()
    {
        yield return new WaitForSeconds(1.5f);
        GotHit = false;
    }

    void disableRigidbody()
    {
        // Requires a CharacterController on the root and a Rigidbody and MakeColliderTrigger on
        // this object; turning these off stops the dying body from blocking or taking further
        // hits.
        transform.root.GetComponent<CharacterController>().enabled = false;
        transform.GetComponent<Rigidbody>().detectCollisions = false;
        transform.GetComponent<MakeColliderTrigger>().disableColliders();
        shadowProjector.SetActive(false);
    }

    void instantiateBlood(Vector3 pos)
    {
        Instantiate(bloodParticle, pos, Quaternion.identity);
    }


    void OnTriggerEnter (Collider obj)
    {       
        if (MoveMentScript.Attacking)
        {
            // An object named "Hero 1" always takes this first branch, whatever its tag; the later
            // branches are reached only through their tags.
            if (obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "LegCollider")
            {
                instantiateBlood(particleAbdomenPos.position);
                GotHit = true;
                gotKickedFront = true;
                // The animation is chosen from health before this blow's damage, which
                // playGotKickedFront subtracts just below.
                playAnim_frontKickHit();

                if (MoveMentScript.Kick)
                {
                    playGotKickedFront();
                    MoveMentScript.Kick = false;
                }
                // Plays even when the Kick flag was already clear, so a contact with no damage
                // still sounds like a hit.
                soundObject.playEnemyHitSound();
            }
            else if (obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "handCollider")
            {
                instantiateBlood(particleHeadPos.position);
                GotHit = true;
                gotPunched = true;
                playAnim_punchHit();

                if (MoveMentScript.Punch || MoveMentScript.Punch2)
                {
                    playGotPunch();
                    MoveMentScript.Punch = false;
                    MoveMentScript.Punch2 = false;
                }
                soundObject.playEnemyHitSound();
            }
            else if (obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "backLegCollider")
            {
                instantiateBlood(particleAbdomenPos.position);
                GotHit = true;
                gotKickedBack = true;
                playAnim_backKickHit();

                if (MoveMentScript.BackKick)
                {
                    playBackKickAnim();
                    MoveMentScript.BackKick= false;
                }
                soundObject.playEnemyHitSound();
            }
            else if (obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "SwordCollider")
            {
                instantiateBlood(particleHeadPos.position);
                GotHit = true;
                playAnim_weaponHit();

                // The sword is counted, sounds and deals damage only while WeaponAttack is set;
                // clearing it afterwards stops one swing from hitting twice.
                if (MoveMentScript.WeaponAttack)
                {
                    if (obj.gameObject.tag == "SwordCollider")
                    {
                        obj.gameObject.GetComponent<CountingWeaponAttack>().reduceAttackCount();
                        soundObject.playSwordHitSound();
                    }
                    playGotByWeapon();
                    MoveMentScript.WeaponAttack = false;
                }
            }



        }
    }

    void playAnim_backKickHit()
    {
        tempHealth = myHealth.getHealth();
        // At zero or below the enemy counts as dead, so health left at exactly 0 by the previous
        // blow is killed here.
        if (tempHealth > 0)
        {
            enemyAnimator.SetTrigger("backKick");
        }
        else
        {
            enemy_Dead = true;
            disableRigidbody();
            // Random.Range with int bounds excludes the maximum, so (1, 4) gives 1, 2 or 3, one
            // per death trigger.
            animRandomValue = Random.Range(1, 4);
            switch (animRandomValue)
            {
                case 1:
                    {
                        enemyAnimator.SetTrigger("kickDead1");
                        break;

                    }
                case 2:
                    {
                        enemyAnimator.SetTrigger("kickDead2");
                        break;
                    }
                case 3:
                    {
                        enemyAnimator.SetTrigger("kickDead3");
                        break;
                    }
            }
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playAnim_weaponHit()
    {
        
        if (myHealth.getHealth() > 0)
        {
            tempHealth = myHealth.getHealth();
            enemyAnimator.SetTrigger("backKick");
        }
        else
        {
            disableRigidbody();
            enemy_Dead = true;
            enemyAnimator.SetTrigger("punchDead");
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playAnim_frontKickHit()
    {
         tempHealth = myHealth.getHealth();
        if (tempHealth > 0)
        {    
            enemyAnimator.SetTrigger("kickEffect");
           
        }
        else
        {
            enemy_Dead = true;
             animRandomValue = Random.Range(1, 4);
            switch (animRandomValue)
            {
                case 1:
                    {
                        enemyAnimator.SetTrigger("kickDead1");
                        break;

                    }
                case 2:
                    {
                        enemyAnimator.SetTrigger("kickDead2");
                        break;
                    }
                case 3:
                    {
                        enemyAnimator.SetTrigger("kickDead3");
                        break;
                    }
            }
            disableRigidbody();
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playAnim_punchHit()
    {
        tempHealth = myHealth.getHealth();
       
        if (tempHealth > 0)
        {
            // (1, 3) gives 1 or 2, choosing between the light punch and the back-kick reaction.
            animRandomValue = Random.Range(1, 3);
            switch (animRandomValue)
            {
                case 1:
                    {
                        enemyAnimator.SetTrigger("lightPunch");
                        break;
                        
                    }
                case 2:
                    {
                        enemyAnimator.SetTrigger("backKick");
                        break;
                    }               

            }


            if (tempHealth < 0)
            {
                disableRigidbody();
                enemy_Dead = true;
                enemyAnimator.SetTrigger("kickDead1");
                EnemiesLeftScript.EnemyDead++;
                StartCoroutine(destroyObject(2.5f));
            }
        }
        else
        {
            disableRigidbody();
            enemy_Dead = true;
            enemyAnimator.SetTrigger("kickDead1");
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playBackKickAnim()
    {
        myHealth.subtractHealth(PlayerPowerValues.BACK_KICK_VALUE);
        tempHealth = myHealth.getHealth();

        // Only health below zero kills here; if this blow leaves exactly 0, the enemy lives until
        // the next contact, whose animation check (health > 0 fails) plays the death.
        if (tempHealth < 0)
        {
            enemy_Dead = true;
            disableRigidbody();
            animRandomValue = Random.Range(1, 4);
            switch (animRandomValue)
            {
                case 1:
                    {
                        enemyAnimator.SetTrigger("kickDead1");
                        break;

                    }
                case 2:
                    {
                        enemyAnimator.SetTrigger("kickDead2");
                        break;
                    }
                case 3:
                    {
                        enemyAnimator.SetTrigger("kickDead3");
                        break;
                    }
            }
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playGotByWeapon()
    {
      
        myHealth.subtractHealth(PlayerPowerValues.SWORD_HIT_VALUE);
        tempHealth = myHealth.getHealth();
       

        if (tempHealth < 0)
        {
            disableRigidbody();
            enemy_Dead = true;
            enemyAnimator.SetTrigger("punchDead");
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }

    }

    void playGotPunch()
    {
        // Damage is dealt only while gotPunched is set, and the flag is cleared afterwards; there
        // is no death check here, so a punch that empties health shows its death on the next
        // contact.
        if (gotPunched)
        {
            myHealth.subtractHealth(PlayerPowerValues.PUNCH_VALUE);
            tempHealth = myHealth.getHealth();
        }
        gotPunched = false;

    }

    void playGotKickedFront()
    {
        
        
            // Subtracts on every call, with no flag check of its own; the caller runs it only
            // while MoveMentScript.Kick is set.
            myHealth.subtractHealth(PlayerPowerValues.KICK_VALUE);     
            tempHealth = myHealth.getHealth();

            
        
        if (tempHealth < 0)
        {
            enemy_Dead = true;
            animRandomValue = Random.Range(1, 4);
            switch (animRandomValue)
            {
                case 1:
                    {
                        enemyAnimator.SetTrigger("kickDead1");
                        break;

                    }
                case 2:
                    {
                        enemyAnimator.SetTrigger("kickDead2");
                        break;
                    }
                case 3:
                    {
                        enemyAnimator.SetTrigger("kickDead3");
                        break;
                    }
            }
            disableRigidbody();
           
            EnemiesLeftScript.EnemyDead++;
            StartCoroutine(destroyObject(2.5f));
        }
    }

    /// <summary>
    /// Frees the first direction flag found, in the order left, right, up, down, so another enemy
    /// can take that slot. WaitForSeconds runs on scaled time, so while the game is paused with
    /// timeScale 0 the body is not removed.
    /// </summary>
    IEnumerator destroyObject(float sec)
    {
        soundObject.playEnemyDead();
        if (movementObj.left_BOOL)
        {
            EnemyPosAllocation.LEFT_BOOL = true;
        }
        else if (movementObj.right_BOOL)
        {
            EnemyPosAllocation.RIGHT_BOOL = true;
        }
        else if (movementObj.up_BOOL)
        {
            EnemyPosAllocation.UP_BOOL = true;
        }
        else if (movementObj.down_BOOL)
        {
            EnemyPosAllocation.DOWN_BOOL = true;
        }
        yield return new WaitForSeconds(sec);
        Destroy(transform.root.gameObject);
    }
}
