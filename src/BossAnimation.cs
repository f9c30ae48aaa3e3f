/*
 * Handles how the boss reacts to the player's hits. Trigger contacts with the hero's limbs or
 * weapon are matched against the static attack flags on MoveMentScript, and each flag is cleared
 * once used so one strike lands once. Each hit spawns blood, plays a sound, subtracts damage from
 * the root HealthScript, then plays either a hit animation or the death sequence. Death disables
 * collisions, raises the shared EnemiesLeftScript counter, starts slow motion, frees the boss's
 * slot in EnemyPosAllocation and, after 2.5 seconds, loads the game-over scene. Short timers
 * started from Update reset the hit flags.
 */
using UnityEngine;
using System.Collections;

public class BossAnimation : MonoBehaviour {
    public bool enemy_Dead = false;
    public Animator enemyAnimator;
    public bool gotPunched;
    public bool gotKickedFront;
    public bool gotKickedBack;
    public bool got2Punch;
    public bool GotHit;
    public HealthScript myHealth;
    private int animRandomValue;
    private int tempHealth;
    private int tempMaxHealth;
    public bool executeOnlyOnce;

    public BossMovement movementObj;
    private bool kickedFrontLeg;
    private bool kickedBackLeg;
    public GameObject shadowProjector;
    public GameObject bloodParticle;
    public Transform particlePos;
    public Transform particleDownPos;
    private SoundPlayScript soundObject;


    void Start()
    {
        resetValues();

        soundObject = SoundPlayScript.Instance;
    }
    void OnEnable()
    {
        resetValues();
    }
    /// <summary>
    /// Called from both Start and OnEnable, so a re-enabled boss starts alive with fresh
    /// references. Health and movement are looked up on the root object because this script sits on
    /// a child.
    /// </summary>
    void resetValues()
    {
        enemy_Dead = false;
        enemyAnimator = GetComponent<Animator>();
        gotPunched = false;
        got2Punch = false;
        gotKickedFront = false;
        gotKickedBack = false;
        myHealth = transform.root.GetComponent<HealthScript>();
        executeOnlyOnce = true;
        movementObj = transform.root.GetComponent<BossMovement>();
        gotKickedBack = true;
        gotKickedFront = true;
        GotHit = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While GotHit stays true, a new timer starts each frame; the first one to finish clears
        // the flag 1.5 seconds after the hit.
        if (GotHit)
        {
            StartCoroutine(gotHitByPlayer());
        }

        // executeOnlyOnce is restored to true 0.2 seconds after anything sets it false.
        if (!executeOnlyOnce)
        {
            StartCoroutine(changeBoolValue());
        }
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
        yield return new WaitForSeconds(1f);
        kickedFrontLeg = true;
    }

    IEnumerator changeBackKickValue()
    {
        yield return new WaitForSeconds(1f);
        kickedBackLeg = true;
    }

    IEnumerator changeBoolValue()
    {
        yield return new WaitForSeconds(.2f);
        executeOnlyOnce = true;
    }

    IEnumerator gotHitByPlayer()
    {
        yield return new WaitForSeconds(1.5f);
        GotHit = false;
    }

    private void instantiateBlood(Vector3 pos)
    {
        Instantiate(bloodParticle, pos, Quaternion.identity);
    }



    /// <summary>
    /// Branches are tested in the order kick, punch, back kick, weapon, and only the first match
    /// runs. A contact with the object named Hero 1 is routed by whichever attack flag is set at
    /// that moment. Clearing that flag after applying damage makes one swing count once even when
    /// several colliders touch.
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
            if ((obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "LegCollider") && MoveMentScript.Kick)
            {
                instantiateBlood(particleDownPos.position);

                GotHit = true;
                gotKickedFront = true;
                playGotKickedFront();
                MoveMentScript.Kick = false;
                soundObject.playEnemyHitSound();
            }
            else if ((obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "handCollider") && (MoveMentScript.Punch || MoveMentScript.Punch2))
            {
                instantiateBlood(particlePos.position);

                GotHit = true;
                gotPunched = true;
                playGotPunch();
                MoveMentScript.Punch = false;
                MoveMentScript.Punch2 = false;
                soundObject.playEnemyHitSound();
            }
            else if ((obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "backLegCollider") && MoveMentScript.BackKick)
            {
                instantiateBlood(particleDownPos.position);

                GotHit = true;
                gotKickedBack = true;
                playBackKickAnim();
                MoveMentScript.BackKick = false;
                soundObject.playEnemyHitSound();
            }
            else if ((obj.gameObject.name == "Hero 1" || obj.gameObject.tag == "SwordCollider") && MoveMentScript.WeaponAttack)
            {
                instantiateBlood(particlePos.position);

                GotHit = true;
                playGotByWeapon();
                MoveMentScript.WeaponAttack = false;
                // The colliding sword object must carry a CountingWeaponAttack, whose attack count
                // drops by one for each hit that lands.
                obj.gameObject.GetComponent<CountingWeaponAttack>().reduceAttackCount();
                soundObject.playSwordHitSound();
            }

    }

    /// <summary>
    /// Stops the dead boss from moving or being hit again by switching off the root
    /// CharacterController, this Rigidbody's collision detection and the child colliders, and by
    /// hiding the shadow.
    /// </summary>
    void disableRigidbody()
    {
        transform.root.GetComponent<CharacterController>().enabled = false;
        transform.GetComponent<Rigidbody>().detectCollisions = false;
        transform.GetComponent<MakeColliderTrigger>().disableColliders();
        shadowProjector.SetActive(false);
    }
    /// <summary>
    /// Back kicks subtract damage before checking health, so a hit that brings getHealth to zero or
    /// below goes straight to the death branch.
    /// </summary>
    void playBackKickAnim()
    {
        myHealth.subtractHealth(PlayerPowerValues.BACK_KICK_VALUE);
        tempHealth = myHealth.getHealth();
        if (tempHealth > 0)
        {
            enemyAnimator.SetTrigger("GotHit");
        }
        else
        {
            enemy_Dead = true;
            disableRigidbody();
            enemyAnimator.SetTrigger("PunchDead");
            EnemiesLeftScript.EnemyDead++;
            SlowMotionScript.SLOW_TIME_OBJ.slowTime();
            StartCoroutine(destroyObject(2.5f));
        }
    }

    void playGotByWeapon()
    {
        
        // If health is already zero or less, the weapon hit skips damage and goes straight to the
        // death sequence.
        if (myHealth.getHealth() > 0)
        {
            myHealth.subtractHealth(PlayerPowerValues.SWORD_HIT_VALUE);
            tempHealth = myHealth.getHealth();
            if (tempHealth > 0)
            {
                enemyAnimator.SetTrigger("WeaponHit");
            }
            else
            {
                enemy_Dead = true;
                disableRigidbody();
                enemyAnimator.SetTrigger("Dead");
                EnemiesLeftScript.EnemyDead++;
                SlowMotionScript.SLOW_TIME_OBJ.slowTime();
                StartCoroutine(destroyObject(2.5f));
            }
        }
        else
        {
            enemy_Dead = true;
            disableRigidbody();
            enemyAnimator.SetTrigger("Dead");
            EnemiesLeftScript.EnemyDead++;
            SlowMotionScript.SLOW_TIME_OBJ.slowTime();
            StartCoroutine(destroyObject(2.5f));
        }

    }

    void playGotPunch()
    {
       
        // Same pattern as the weapon hit: damage is only subtracted while health is above zero,
        // and both death paths use the PunchDead trigger.
        if (myHealth.getHealth() > 0)
        {
            myHealth.subtractHealth(PlayerPowerValues.PUNCH_VALUE);
            tempHealth = myHealth.getHealth();
            if (tempHealth > 0)
            {
                enemyAnimator.SetTrigger("GotHit");
            }
            else
            {
                enemy_Dead = true;
                disableRigidbody();
                enemyAnimator.SetTrigger("PunchDead");
                EnemiesLeftScript.EnemyDead++;
                SlowMotionScript.SLOW_TIME_OBJ.slowTime();
                StartCoroutine(destroyObject(2.5f));
            }
        }
        else
        {
            enemy_Dead = true;
            disableRigidbody();
            enemyAnimator.SetTrigger("PunchDead");
            EnemiesLeftScript.EnemyDead++;
            SlowMotionScript.SLOW_TIME_OBJ.slowTime();
            StartCoroutine(destroyObject(2.5f));

        }


    }

    void playGotKickedFront()
    {
        myHealth.subtractHealth(PlayerPowerValues.KICK_VALUE);
        tempHealth = myHealth.getHealth();
        if (tempHealth > 0)
        {
            enemyAnimator.SetTrigger("GotHit");
        }
        else
        {
            enemy_Dead = true;
            disableRigidbody();
            animRandomValue = Random.Range(1, 4);

            enemyAnimator.SetTrigger("PunchDead");
            EnemiesLeftScript.EnemyDead++;
            SlowMotionScript.SLOW_TIME_OBJ.slowTime();

            StartCoroutine(destroyObject(2.5f));
        }
    }


    /// <summary>
    /// Releases whichever of the four positions the boss held by setting the matching
    /// EnemyPosAllocation flag back to true, so a regular enemy can claim it. The wait runs on
    /// scaled time, so during slow motion it lasts longer in real time.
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
        FinalImages.ENEMY_DEAD = true;
        
        yield return new WaitForSeconds(sec);
        // The game-over scene is requested before the root object is destroyed, and both happen in
        // the same frame.
        Application.LoadLevel(LevelScript.GAME_OVER_SCENE);
        Destroy(transform.root.gameObject);
       
    }
}
