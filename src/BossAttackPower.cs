/*
 * Holds static damage values for the boss's punch, bat and hammer hits.
 */
using UnityEngine;

public class BossAttackPower : MonoBehaviour
{
    public static int PUNCH_VALUE = 4;
    public static int BAT_HIT_VALUE = 7;
    public static int HAMMER_HIT_VALUE = 10;
}
