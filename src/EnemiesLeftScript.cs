/*
 * Keeps the on-screen count of remaining enemies by draining the shared static EnemyDead counter
 * into the inspector-set total each frame.
 */
using UnityEngine;

public class EnemiesLeftScript : MonoBehaviour
{
    public GUIText enemyNoText;
    public int enemies;
    public static int EnemyDead = 0;

    void Update()
    {
        // Each pending death lowers the count by one, never below zero. With enemies at 1 and
        // EnemyDead at 3, the loop ends with both at 0.
        while (EnemyDead > 0)
        {
            if (enemies <= 0)
            {
                enemies = 0;
            }
            else
            {
                enemies--;
            }
            EnemyDead--;
        }

        enemyNoText.text = enemies.ToString();
    }
}
