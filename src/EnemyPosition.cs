/*
 * Chooses the player's current target from up to four enemies inside this trigger. An entering
 * enemy takes a free slot, and the slot index is stored in its EnemyIdentifier.value, where 100
 * means none; leaving frees the slot. Each physics step clears the static enemy when all slots are
 * empty, and when no target is set it picks the nearest occupied slot.
 */
using UnityEngine;

public class EnemyPosition : MonoBehaviour {

	public float tempDistance;
	public float minDistance;

	public static Transform enemy;
	public Animator enemyAnim;
	public Transform tempObj;
	public Transform[] enemyTransform;

	int value;

	int minEnemies;
	int maxEnemies;
	EnemyIdentifier enemyPosScript;

	// Use this for initialization
	void Start () {
		enemy = null;
		value = 0;
		minEnemies = 1;
		maxEnemies = 4;
		
		minDistance = 1000;

		enemyTransform = new Transform[maxEnemies];
	}
	
	void FixedUpdate () {

		checkEnemyTransform();
		checkEnemies ();
	}
	
	void checkEnemyTransform()
	{
		int i = 0;
		for (; i<maxEnemies; i++)
		{
			if (enemyTransform[i] == null)
			{
				continue;
			}
			else
			{
				break;
			}
		}

		// i reaches maxEnemies only when every slot is null.
		if (i >= maxEnemies)
		{
			enemy = null;
		}
	}

	void checkEnemies()
	{
		// The target is replaced only when enemy is null, so it is kept while any slot stays
		// occupied.
		if (enemy == null)
		{
			findMinDistance();
			// With every slot empty, value does not change, enemyTransform[value] is null and
			// enemy stays null. With enemies 8 units away in slot 0 and 3 units away in slot 2,
			// value becomes 2.
			enemy = enemyTransform[value];
			tempObj = enemy;
		}



	}


	void findMinDistance()
	{
		// Starting at 100 means enemies 100 or more units away are never chosen.
		minDistance = 100;
		
		float tempinDistance;
		
		for (int i=0;i<maxEnemies;i++)
		{
			if (enemyTransform[i] != null)
			{
				tempinDistance = Vector3.Distance(transform.root.position,enemyTransform[i].position);
				
				if (minDistance > tempinDistance)
				{
					minDistance = tempinDistance;
					value = i;
				}
			}	
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.CompareTag("Enemy"))
		{
			enemyPosScript = obj.transform.root.GetComponent<EnemyIdentifier>();

			// Only enemies without a slot (value above 4, such as the 100 set on exit) are added,
			// and when all four slots are full the newcomer is ignored.
			if (enemyPosScript.value > maxEnemies)
			{
				for (int i=0;i<maxEnemies;i++)
				{
					if (enemyTransform[i] == null && enemyTransform[i] != obj.transform)
					{
						enemyTransform[i] = obj.transform.root;
						enemyPosScript.value = i;
						break;
					}
				}
			}


			if (value > maxEnemies)
			{
				value = 0;
			}
		}

	}

	void OnTriggerExit(Collider obj)
	{
		if (obj.gameObject.CompareTag("Enemy"))
		{

			enemyPosScript = obj.transform.root.GetComponent<EnemyIdentifier>();
			if (enemyPosScript.value < maxEnemies)
			{
				enemyTransform[enemyPosScript.value] = null;
				enemyPosScript.value = 100;
			}

		}
	}


}
