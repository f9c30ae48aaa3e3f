using UnityEngine;

public class SpecialEnemyScript : MonoBehaviour
{
	public GameObject player;
	
	public GameObject objectToNextLevel;

	public string objectTOFind;

	public float yPos;

	public Vector3 tempPos;
	
	void Start() 
	{
		//for the level 2 we want to spawn exactly to whre the player was at the time of destroying the special enemy
		if (Application.loadedLevelName == LevelScript.LEVEL2)
		{
			objectToNextLevel=GameObject.Find(objectTOFind);
		}
		
		else if(Application.loadedLevelName != LevelScript.LEVEL4)
		{
			objectToNextLevel=GameObject.FindGameObjectWithTag("ObjectToNextLevel");
		}
		
	}
	
	//at the time of destroying this lemy is means that the level is complete and so
	//he player has to be moved to the next level. but if the player dies before destroying
	//the special enemy then it should not move to the next level
	void OnDestroy()
	{	
		if (Application.loadedLevelName == LevelScript.LEVEL4) 
		{
			SceneTransition.MoveTOFinalLevel = true;
		}

		else if(!PlayerDestroyScript.PLAYER_DEAD)
		{
			//stores the position of the special enemy so that the player spawns at that place
			//in the next level
			tempPos=transform.position;
			Instantiate(objectToNextLevel,tempPos,Quaternion.identity);
		}
	}
}
