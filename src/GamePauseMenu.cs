/*
 * Runs the pause menu buttons; resuming is handed to whatever handlers subscribe to the static
 * resume event.
 */
using UnityEngine;

public class GamePauseMenu : MonoBehaviour
{

	public  delegate void ButtonDelegate();

	public static event ButtonDelegate resume;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void resumeGame ()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		// With no subscribers the event is null, so it is only invoked when someone is listening.
		if (resume != null)
		{
			resume ();
		}
	}


	public void goTOMenu ()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		Time.timeScale = 1f;
		Application.LoadLevel(LevelScript.MENULEVEL);
	}

	public void restartGame ()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		Application.LoadLevel(Application.loadedLevel);
	}
}
