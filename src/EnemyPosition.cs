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

	int nearestSlot;

	int minEnemies;
	int maxEnemies;
	EnemyIdentifier enemyIdentifier;

	// Use this for initialization
	void Start () {
		enemy = null;
		nearestSlot = 0;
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
			// With every slot empty, nearestSlot does not change, enemyTransform[nearestSlot] is
			// null and enemy stays null. With enemies 8 units away in slot 0 and 3 units away in
			// slot 2, nearestSlot becomes 2.
			enemy = enemyTransform[nearestSlot];
			tempObj = enemy;
		}



	}


	void findMinDistance()
	{
		// Starting at 100 means enemies 100 or more units away are never chosen.
		minDistance = 100;
		
		float enemyDistance;
		
		for (int i=0;i<maxEnemies;i++)
		{
			if (enemyTransform[i] != null)
			{
				enemyDistance = Vector3.Distance(transform.root.position,enemyTransform[i].position);
				
				if (minDistance > enemyDistance)
				{
					minDistance = enemyDistance;
					nearestSlot = i;
				}
			}	
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.CompareTag("Enemy"))
		{
			enemyIdentifier = obj.transform.root.GetComponent<EnemyIdentifier>();

			// Only enemies without a slot (value above 4, such as the 100 set on exit) are added,
			// and when all four slots are full the newcomer is ignored.
			if (enemyIdentifier.value > maxEnemies)
			{
				for (int i=0;i<maxEnemies;i++)
				{
					if (enemyTransform[i] == null && enemyTransform[i] != obj.transform)
					{
						enemyTransform[i] = obj.transform.root;
						enemyIdentifier.value = i;
						break;
					}
				}
			}


			if (nearestSlot > maxEnemies)
			{
				nearestSlot = 0;
			}
		}

	}

	void OnTriggerExit(Collider obj)
	{
		if (obj.gameObject.CompareTag("Enemy"))
		{

			enemyIdentifier = obj.transform.root.GetComponent<EnemyIdentifier>();
			if (enemyIdentifier.value < maxEnemies)
			{
				enemyTransform[enemyIdentifier.value] = null;
				enemyIdentifier.value = 100;
			}

		}
	}


}
