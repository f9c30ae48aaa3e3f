/*
 * Holds the four shared slot flags around the player that enemies claim and the boss frees on
 * death; true means free. Both Awake and Start mark all four slots free when this object loads.
 */
using UnityEngine;

public class EnemyPosAllocation : MonoBehaviour
{
    public static bool LEFT_BOOL = false;
    public static bool RIGHT_BOOL = false;
    public static bool UP_BOOL = false;
    public static bool DOWN_BOOL = false;

    void Awake()
    {
        LEFT_BOOL = true;
        RIGHT_BOOL = true;
        UP_BOOL = true;
        DOWN_BOOL = true;
    }

    void Start()
    {
        LEFT_BOOL = true;
        RIGHT_BOOL = true;
        UP_BOOL = true;
        DOWN_BOOL = true;
    }
}
