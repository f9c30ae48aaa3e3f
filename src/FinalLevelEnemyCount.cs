using UnityEngine;

public class FinalLevelEnemyCount : MonoBehaviour
{
	//varibale if true then all the enemies in the level are killed
	public static bool KilledAllEnemies = false;

	//sets the nunber of enemies
	public int totalNoOfEnemies = 12;

	private static int noOfEnemiesLeft;

	void Start ()
	{
		KilledAllEnemies = false;
		noOfEnemiesLeft = totalNoOfEnemies;
	}
	
	void Update ()
	{
		//if there are no enemies then the varibale is made true
		if(noOfEnemiesLeft<=0)
		{
			KilledAllEnemies = true;
		}
	}

	public static void decreasEnemycount ()
	{
		noOfEnemiesLeft--;
	}
}
