using UnityEngine;

public class EnemiesLeftScript : MonoBehaviour
{
    public GUIText enemyNoText;
    public int enemies;
    public static bool EnemyDead = false;

    void Update()
    {
        if (EnemyDead)
        {
            if (enemies <= 0)
            {
                enemies = 0;
            }
            else
            {
                enemies--;
            }
            EnemyDead = false;
        }

        enemyNoText.text = string.Empty + enemies;
    }
}
