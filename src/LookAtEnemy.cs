/*
 * While the player is alive, turns this object each frame to face the shared target from
 * EnemyPosition when it is closer than 1.5 units, keeping world up. A target that is farther away
 * or missing only clears LOOKING.
 */
using UnityEngine;

public class LookAtEnemy : MonoBehaviour {

	public float tempDistance;
	public float minDistance;

	public static bool LOOKING = false;

	// Use this for initialization
	void Start () {
	
		tempDistance = 0;
		minDistance = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!PlayerDestroyScript.PLAYER_DEAD)
		{
			if (EnemyPosition.enemy != null)
			{
				tempDistance = Vector3.Distance(transform.position,EnemyPosition.enemy.position);
				
				if (Mathf.Abs(tempDistance) < minDistance)
				{
					transform.LookAt(EnemyPosition.enemy,Vector3.up);
				}
				else
				{
					LOOKING = false;
				}
			}
			else
			{
				LOOKING = false;
			}
		}
	}
}
