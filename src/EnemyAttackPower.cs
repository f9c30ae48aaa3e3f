/*
 * Holds static damage values that regular enemies deal, one per weapon type.
 */
using UnityEngine;

public class EnemyAttackPower : MonoBehaviour
{
    public static int PUNCH_VALUE = 2;
    public static int SWORD_HIT_VALUE = 4;
    public static int BAT_HIT_VALUE = 3;
    public static int LOG_HIT_VALUE = 5;
}
