/*
 * Turns the boss toward its current target on the horizontal plane, following whatever target
 * BossMovement holds. Facing is updated when the target is between 0.25 and 3 units away, or
 * whenever the animator's base layer is in the Walk state.
 */
using UnityEngine;

public class BossLookingPlayer : MonoBehaviour
{
    public Animator enemyAnimator;
    public Transform target;
    public Transform tempTarget;
    public float tempDistance;
    public float minDistance;
    public EnemyAnimations animationObj;
    private BossMovement bossMovingScript;


    void Start()
    {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            bossMovingScript =  GetComponent<BossMovement>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == "BigBoss")
                {
                    animationObj = transform.GetChild(i).GetComponent<EnemyAnimations>();
                    break;
                }
            }
            minDistance = 3f;
    }

    void OnEnable()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        tempTarget = target;
        // OnEnable takes the first child's EnemyAnimations. Start runs afterwards and replaces it
        // with the one on a child named BigBoss, if such a child exists.
        animationObj = transform.GetChild(0).GetComponent<EnemyAnimations>();
        minDistance = 3f;
    }

    // Update is called once per frame
    void Update()
    {
        // Comparing against tempTarget picks up a target change from BossMovement without
        // reassigning the target every frame.
        if (tempTarget != bossMovingScript.target)
        {
            target = bossMovingScript.target;
            tempTarget = target;

        }
        tempDistance = Vector3.Distance(transform.position, target.position);
        // && binds tighter than ||, so the Walk state alone is enough to rotate. Copying the
        // boss's own y keeps the turn to yaw only.
        if (Mathf.Abs(tempDistance) < minDistance && Mathf.Abs(tempDistance) > .25f || enemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
        {

            Vector3 tempPos = target.position;
            tempPos.y = transform.position.y;
            transform.LookAt(tempPos, Vector3.up);
        }
    }
}
