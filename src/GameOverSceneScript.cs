/*
 * Runs the game over screen's buttons: each plays the shared button sound, then restarts from the
 * objective scene, returns to the menu, or exits.
 */
using UnityEngine;

public class GameOverSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape goes through exitGame, so it plays the button sound as well.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			exitGame();
		}
	}


	public void restartGame()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		Application.LoadLevel (LevelScript.OBJECTIVELEVEL);
	}

	public void goToMenu()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		Application.LoadLevel (LevelScript.MENULEVEL);
	}

	public void exitGame()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		StartCoroutine (SoundPlayScript.Instance.exitGame ());
	}
}
