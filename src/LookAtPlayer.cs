/*
 * Turns a regular enemy toward the player on the horizontal plane while it is alive and not
 * reacting to a hit. It faces the player when between 0.25 and 3 units away, or whenever the
 * animator is in the walk state.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public Animator enemyAnimator;
    public Transform target;
    public float tempDistance;
    public float minDistance;
    public EnemyAnimations animationObj;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "vill")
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
        // OnEnable takes the first child's EnemyAnimations. Start then replaces it with the one on
        // a child named vill, if such a child exists.
        animationObj = transform.GetChild(0).GetComponent<EnemyAnimations>();
        minDistance = 3f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!animationObj.enemy_Dead && !animationObj.GotHit)
        {
            tempDistance = Vector3.Distance(transform.position, target.position);
            // && binds tighter than ||, so the walk state alone is enough to turn. Using the
            // enemy's own y keeps the rotation to yaw.
            if (Mathf.Abs(tempDistance) < minDistance && Mathf.Abs(tempDistance) > .25f || enemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                Vector3 tempPos = target.position;
                tempPos.y = transform.position.y;
                transform.LookAt(tempPos, Vector3.up);
            }

        }
    }
}
