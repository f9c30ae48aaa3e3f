using UnityEngine;

public class SceneTransition : MonoBehaviour 
{

	//varibale that checkes if the player is to be moved to nect level
	public static bool MoveTOFinalLevel=false;
	private bool executeOnlyOnce;

	//checks if all the enemies that have to spawn are killed
	public bool KilledAllEnemies;
	
	//sets the nunber of enemies
	public int totalNoOfEnemies = 15;
	
	private static int noOfEnemiesLeft;


	// Use this for initialization
	void Start ()
	{
		executeOnlyOnce = true;
		MoveTOFinalLevel = false;
		KilledAllEnemies = false;
		noOfEnemiesLeft = totalNoOfEnemies;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//checks if the player is finished with its objectives in the scene
		//checks if all the enemies are killed
		//if the condition is statified then the game is to be moved to next level
		if (MoveTOFinalLevel && executeOnlyOnce && KilledAllEnemies) 
		{
			executeOnlyOnce=false;
			LoadingObjImages.SceneToLoad=LevelScript.LEVEL5;
			Application.LoadLevel(LevelScript.OBJECTIVELEVEL);
		}

		//checks if the number of enemies are zero
		if (noOfEnemiesLeft <= 0)
		{
			KilledAllEnemies = true;
		}
	}
	
	//decreses the count by onee when an enemy is killed
	public static void decreasEnemycount ()
	{
		noOfEnemiesLeft--;
	}
}
