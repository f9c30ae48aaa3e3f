/*
 * Drives a regular enemy toward the player and times its attacks. Each enemy claims one of four
 * shared slots around the player, kept as static flags in EnemyPosAllocation, and walks to a point
 * 0.5 units off the player on that side; an enemy without a slot does not walk. The NavMeshAgent
 * only computes a path, and the CharacterController does the moving along its corners. Within 1
 * unit the enemy stops walking and attacks whenever its random, difficulty-based timer runs out.
 * Getting stuck or finding no path pauses walking for 5 seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class EnemyMovement : MonoBehaviour
{
    public bool left_BOOL = false;
    public bool right_BOOL = false;
    public bool up_BOOL = false;
    public bool down_BOOL = false;
    public bool targetNotAssigned = false;
    public Transform target;
    public NavMeshAgent agent;
    public Animator anim;
    private float distanceFromTarget;
    private CharacterController cc;
    private bool following = false;
    public EnemyAnimations animationObj;
    public bool punch = false;
    public bool baseBallWeapon = false;
    public bool swordWeapon = false;
    public bool otherWeapon = false;
    public float attackTimeLimit;
    public float attackTimeCounter;
    public bool Attacked;
    private Vector3 targetPos;
    private Vector3 prevPos;

    private Vector3[] waypoint;
    private NavMeshPath targetPath;
    private bool attackPlayer = false;
    private float moveSPeed;
    /// <summary>
    /// timerBool is false while walking is paused after getting stuck or finding no path;
    /// changeTimerBool restores it after 5 seconds.
    /// </summary>
    private bool timerBool = false;
    /// <summary>
    /// executeOnlyOnce guards the stuck check, so only one checkPrevPos runs at a time.
    /// </summary>
    private bool executeOnlyOnce = false;
    /// <summary>
    /// allocateOnlyOnce is true while the enemy still needs to claim a slot in getTargetPos.
    /// </summary>
    private bool allocateOnlyOnce = false;

    public int attackPower;

    public bool easy = false;
    public bool normal = false;
    public bool hard = false;

    /// <summary>
    /// resetValues must run first because it assigns cc, which SetOffset uses. Objects named
    /// MiniBoss(Clone) ignore the weapon flags and always hit for 6.
    /// </summary>
    void Start()
    {
        resetValues();
        if (transform.name != "MiniBoss(Clone)")
        {

            if (punch)
            {
                attackPower = EnemyAttackPower.PUNCH_VALUE;
            }
            else if (baseBallWeapon)
            {
                attackPower = EnemyAttackPower.BAT_HIT_VALUE;
            }
            else if (swordWeapon)
            {
                attackPower = EnemyAttackPower.SWORD_HIT_VALUE;
            }
            else if (otherWeapon)
            {
                attackPower = EnemyAttackPower.LOG_HIT_VALUE;
            }
        }
        else { 
            attackPower = 6;
        }

        SetOffset();
    }

    void SetOffset()
    {
        // In the LEVEL3 scene the controller's step height is lowered to 0.15.
        if (Application.loadedLevelName == LevelScript.LEVEL3)
        {
            cc.stepOffset = .15f;
        }
    }

    private void resetValues()
    {
        left_BOOL = false;
        right_BOOL = false;
        up_BOOL = false;
        down_BOOL = false;
        allocateOnlyOnce = true;
        timerBool = true;
        executeOnlyOnce = true;
        targetPath = new NavMeshPath();
        attackPlayer = false;
        targetNotAssigned = true;
        target = GameObject.FindGameObjectWithTag("Player").transform;
        getTargetPos();
        agent = GetComponent<NavMeshAgent>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "vill")
            {
                animationObj = transform.GetChild(i).GetComponent<EnemyAnimations>();
                break;
            }
        }
        cc = GetComponent<CharacterController>();

        moveSPeed = 3;
        // Difficulty picks the attack interval: easy 4 to 5 seconds, normal 3 to 4, hard 2 to 3,
        // and a mini boss overrides this with 1 to 2. With no difficulty flag set and no mini
        // boss, the inspector value is kept.
        if (easy)
        {
            attackTimeLimit = Random.Range(4f, 5f);
        }
        else if(normal)
        {
            attackTimeLimit = Random.Range(3f, 4f);

        }
        else if (hard)
        {
            attackTimeLimit = Random.Range(2f, 3f);

        }
        if (transform.name == "MiniBoss(Clone)")
        {
            attackTimeLimit = Random.Range(1f, 2f);
        }
    }

    /// <summary>
    /// Claims the first free slot in the order right, left, up, down, and clears its shared flag so
    /// no other enemy takes it; later calls just reapply the held offset. For example, with the
    /// player at (10, 0, 5) and the right slot held, targetPos is (10.5, 0, 5). If all four slots
    /// are taken, the enemy stays unassigned and tries again later.
    /// </summary>
    void getTargetPos()
    {
        targetPos = target.position;
        if (allocateOnlyOnce)
        {
            if (EnemyPosAllocation.RIGHT_BOOL)
            {
                right_BOOL = true;
                targetPos.x += .5f;
                targetNotAssigned = false;
                allocateOnlyOnce = false;
                EnemyPosAllocation.RIGHT_BOOL = false;

            }
            else if (EnemyPosAllocation.LEFT_BOOL)
            {
                left_BOOL = true;
                targetPos.x -= .5f;
                targetNotAssigned = false;
                allocateOnlyOnce = false;
                EnemyPosAllocation.LEFT_BOOL = false;

            }
            else if (EnemyPosAllocation.UP_BOOL)
            {
                up_BOOL = true;
                targetPos.z += .5f;
                targetNotAssigned = false;
                allocateOnlyOnce = false;
                EnemyPosAllocation.UP_BOOL = false;

            }
            else if (EnemyPosAllocation.DOWN_BOOL)
            {
                down_BOOL = true;
                targetPos.z -= .5f;
                targetNotAssigned = false;
                allocateOnlyOnce = false;
                EnemyPosAllocation.DOWN_BOOL = false;

            }
            else // if all bool false
            {
                targetNotAssigned = true;
                allocateOnlyOnce = true;
            }
        }
        else if (right_BOOL) targetPos.x += .5f;
        else if (left_BOOL) targetPos.x -= .5f;
        else if (up_BOOL) targetPos.z += .5f;
        else if (down_BOOL) targetPos.z -= .5f;
    }


    /// <summary>
    /// Lowers the level's remaining-enemy count when this enemy is destroyed, but only in the
    /// LEVEL4 and LEVEL5 scenes.
    /// </summary>
    void OnDestroy()
    {
        if (Application.loadedLevelName == LevelScript.LEVEL4)
        {
            SceneTransition.decreasEnemycount();
        }
        if (Application.loadedLevelName == LevelScript.LEVEL5)
        {
            FinalLevelEnemyCount.decreasEnemycount();
        }
    }

    void moveCloserToPlayer()
    {
        // Physics.gravity is added before normalizing, so the short step also pushes along
        // gravity. Since Update calls this only within 1 unit, the move happens only between 0.8
        // and 1 unit away.
        Vector3 moveDirection = target.position - transform.position;
        moveDirection += Physics.gravity;
        moveDirection = moveDirection.normalized;
        if (distanceFromTarget > .8f)
        {
            cc.Move(moveDirection * moveSPeed * Time.deltaTime);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves or attacks once EnemyAnimations reports death or the player is dead.
        if (!animationObj.enemy_Dead && !PlayerDestroyScript.PLAYER_DEAD)
        {
            distanceFromTarget = Vector3.Distance(target.position, transform.position);
            if (distanceFromTarget <= 1f)
            {
                attackPlayer = true;
                anim.SetBool("Walk", false);
                following = false;
                moveCloserToPlayer();
            }
            else if (distanceFromTarget > 1f && !targetNotAssigned && distanceFromTarget <= 350 && !animationObj.GotHit && timerBool)
            {
                anim.SetBool("Walk", true);
                attackPlayer = false;
                following = true;
            }
            else
            {
                attackPlayer = false;
            }

            // Within 50 units, an unassigned enemy retries the slot claim every frame.
            if (targetNotAssigned && distanceFromTarget <= 50f)
            {
                allocateOnlyOnce = true;
                getTargetPos();
            }

            // Beyond 30 units, the enemy hands its slot back by setting the shared flag true again
            // and marks itself unassigned.
            if (distanceFromTarget > 30 && !targetNotAssigned)
            {
                if (right_BOOL || left_BOOL || up_BOOL || down_BOOL)
                {
                    if (right_BOOL)
                    {
                        EnemyPosAllocation.RIGHT_BOOL = true;
                        right_BOOL = false;
                        targetNotAssigned = true;

                    }
                    else if (left_BOOL)
                    {
                        EnemyPosAllocation.LEFT_BOOL = true;
                        left_BOOL = false;
                        targetNotAssigned = true;

                    }
                    else if (up_BOOL)
                    {
                        EnemyPosAllocation.UP_BOOL = true;
                        up_BOOL = false;
                        targetNotAssigned = true;

                    }
                    else if (down_BOOL)
                    {
                        EnemyPosAllocation.DOWN_BOOL = true;
                        down_BOOL = false;
                        targetNotAssigned = true;
                    }
                }
            }

            // The animator must actually be in the walk state, not just have the Walk bool set.
            // Only then is the agent enabled to calculate a path.
            if (following && anim.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                agent.enabled = true;
                calPath();
                moveCharacter();

                // When moving at 0.8 or less, the position is recorded and checked one second
                // later to see whether the enemy is stuck.
                if (cc.velocity.magnitude <= .8f && executeOnlyOnce)
                {
                    prevPos = transform.position;
                    executeOnlyOnce = false;
                    StartCoroutine(checkPrevPos());
                }
                // The attack timer only counts up while the enemy is not walking.
                attackTimeCounter = 0;
            }
            else
            {
                agent.enabled = false;
                attackTimeCounter += Time.deltaTime;
                // An attack fires only within 1 unit and after the interval has passed, and a
                // trigger is set only from the readyFight state. The counter resets either way.
                if (attackTimeCounter >= attackTimeLimit && attackPlayer)
                {
                    if (punch && anim.GetCurrentAnimatorStateInfo(0).IsName("readyFight"))
                    {
                        anim.SetTrigger("Puunch");
                    }
                    else if (baseBallWeapon && anim.GetCurrentAnimatorStateInfo(0).IsName("readyFight"))
                    {
                        anim.SetTrigger("Sword");
                    }
                    else if (swordWeapon && anim.GetCurrentAnimatorStateInfo(0).IsName("readyFight"))
                    {
                        anim.SetTrigger("BaseBall");
                    }
                    Attacked = true;
                    attackTimeCounter = 0;
                }

            }

            // Attacked is cleared 0.75 seconds later unless an attack animation is still playing;
            // a new clearing timer starts each frame it stays true.
            if (Attacked)
            {
                StartCoroutine(makeAttackFalse());
            }
        }
        else
        {
            // If this dead enemy is the current EnemyPosition.enemy, that reference is cleared
            // after 0.05 seconds.
            if (EnemyPosition.enemy == transform)
            {
                StartCoroutine(MakeEnemyNull());
            }
            agent.enabled = false;

        }
    }

    /// <summary>
    /// Moving less than 1 unit in that second counts as stuck: walking stops and is paused for 5
    /// seconds.
    /// </summary>
    IEnumerator checkPrevPos()
    {
        yield return new WaitForSeconds(1f);
        float distance = Vector3.Distance(prevPos, transform.position);
        executeOnlyOnce = true;

        if (distance < 1f && timerBool)
        {
            anim.SetBool("Walk", false);
            following = false;
            timerBool = false;
            StartCoroutine(changeTimerBool());
        }

    }

    /// <summary>
    /// Restores both flags so that walking and the stuck check can resume.
    /// </summary>
    IEnumerator changeTimerBool()
    {
        yield return new WaitForSeconds(5f);
        if (!timerBool || !executeOnlyOnce)
        {
            timerBool = true;
            executeOnlyOnce = true;
        }
        
    }

    IEnumerator MakeEnemyNull()
    {
        yield return new WaitForSeconds(.05f);
        EnemyPosition.enemy = null;
    }

    IEnumerator checkTargetAvailability()
    {
        yield return new WaitForSeconds(1f);
        getTargetPos();
    }

    IEnumerator makeAttackFalse()
    {
        yield return new WaitForSeconds(.75f);
        if (!(anim.GetCurrentAnimatorStateInfo(0).IsName("weaponBat") || anim.GetCurrentAnimatorStateInfo(0).IsName("baseBallDoubleHand") || anim.GetCurrentAnimatorStateInfo(0).IsName("punch")))
        {
            Attacked = false;
        }
    }

    /// <summary>
    /// Recomputes the slot point each frame before asking the agent for a path; if no path is
    /// found, walking pauses for 5 seconds.
    /// </summary>
    void calPath()
    {
        getTargetPos();
        if (!agent.CalculatePath(targetPos, targetPath))
        {
            makeFollowingFalse();
        }
    }

    void makeFollowingFalse()
    {
        anim.SetBool("Walk", false);
        following = false;
        timerBool = false;
        StartCoroutine(changeTimerBool());
    }

    /// <summary>
    /// Corner 0 is the path start, so steering begins at corner 1 and uses the first corner more
    /// than 0.1 units away. Speed is 2 when that corner is over 10 units away and 5 otherwise; for
    /// a corner 12 units off, the enemy moves 2 units per second toward it.
    /// </summary>
    void moveCharacter()
    {
        waypoint = targetPath.corners;
        for (int i = 1; i < waypoint.Length; i++)
        {
            Vector3 moveDirection = waypoint[i] - transform.position;
            if (moveDirection.magnitude > 10f)
            {
                moveSPeed = 2f;
            }
            else
            {
                moveSPeed = 5f;
            }
            if (moveDirection.magnitude > .1f)
            {
                moveDirection = moveDirection.normalized;
                cc.Move(moveDirection * moveSPeed * Time.deltaTime);
                break;
            }
        }
    }
}
