/*
 * Draws five level buttons in a centered column and loads the scene of whichever one is clicked.
 */
using UnityEngine;

public class SelectingLevel : MonoBehaviour
{
	void OnGUI()
	{
		// Each button is 64 pixels tall and sits 64 pixels below the last, so they stack without
		// gaps; on a 1280x720 screen the first spans x 576 to 704 and y 232 to 296.
		if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2-128, 128, 64), "LEVEL1"))
		{
			Application.LoadLevel(LevelScript.LEVEL1);
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2-64, 128, 64), "LEVEL2"))
		{
			Application.LoadLevel(LevelScript.LEVEL2);
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2, 128, 64), "LEVEL3"))
		{
			Application.LoadLevel(LevelScript.LEVEL3);
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2+64, 128, 64), "LEVEL4"))
		{
			Application.LoadLevel(LevelScript.LEVEL4);
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2+128, 128, 64), "LEVEL5"))
		{
			Application.LoadLevel(LevelScript.LEVEL5);
		}
	}
}
