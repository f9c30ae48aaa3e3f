using UnityEngine;
using UnityEngine.UI;

public class TaskBarScript : MonoBehaviour
{
//	how much the taskbar has to be increased
	public static float TASK_COMPLETED=0;

	//the value that reprsents the maximum space for the taskbar
	private float noOfTasks = 5f;

	//reference of the taskbar
	public  Image taskBar;

	//the image on the left
	public Image objectiveCompleted;

	//the image to be changed to when the objective is completed
	public Sprite objectiveCompletionSprite;

	// Use this for initialization
	void Start ()
	{

		taskBar = GetComponent<Image> ();
//		if the level is one then the taskbar has to be setted to 0
		if (Application.loadedLevelName == LevelScript.LEVEL1)
		{
			TASK_COMPLETED=0f;
		}

//		else the taskbar has to the setted to the level completed

		else if (Application.loadedLevelName == LevelScript.LEVEL2) 
		{
			TASK_COMPLETED=1f;
		}

		else if (Application.loadedLevelName == LevelScript.LEVEL3) 
		{
			TASK_COMPLETED=2f;
		}


		else if (Application.loadedLevelName == LevelScript.LEVEL4) 
		{
			TASK_COMPLETED=3f;
		}

		else if (Application.loadedLevelName == LevelScript.LEVEL5) 
		{
			TASK_COMPLETED=4f;
		}

		taskBar.fillAmount = TASK_COMPLETED / noOfTasks;

//		add the listener for the background task completion
		MoveMentScript.changeTaskBarValue += ObjectiveCompleted;

//		updates on the taskbar
		if (taskBar != null) 
		{
			taskBar.fillAmount = TASK_COMPLETED / noOfTasks;
		}
	}
	
	void OnDisable ()
	{
//		remove the listener
		MoveMentScript.changeTaskBarValue -= ObjectiveCompleted;
	}

//	called on event that the objective has been completed
	public void ObjectiveCompleted ()
	{
//		changes the sprite
		objectiveCompleted.sprite=objectiveCompletionSprite;

//		depending on the level the taskbar has to filled a bit
		if (Application.loadedLevelName == LevelScript.LEVEL1)
		{
			TASK_COMPLETED=1f;
		}
		
		else if (Application.loadedLevelName == LevelScript.LEVEL2) 
		{
			TASK_COMPLETED=2f;
		}
		
		else if (Application.loadedLevelName == LevelScript.LEVEL3) 
		{
			TASK_COMPLETED=3f;
		}
		
		
		else if (Application.loadedLevelName == LevelScript.LEVEL4) 
		{
			TASK_COMPLETED=4f;
		}
		
		else if (Application.loadedLevelName == LevelScript.LEVEL5) 
		{
			TASK_COMPLETED=5f;
		}

//		updates the filled taskbar
		if (taskBar != null) 
		{
			taskBar.fillAmount = TASK_COMPLETED / noOfTasks;
		}
	}
}
