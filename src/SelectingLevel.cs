using UnityEngine;

public class SelectingLevel : MonoBehaviour
{
	void OnGUI()
	{
		if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2-128, 128, 64), "LEVEL1"))
		{
			Application.LoadLevel("Scene_Env_001");
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2-64, 128, 64), "LEVEL2"))
		{
			Application.LoadLevel("Scene_Env_002");
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2, 128, 64), "LEVEL3"))
		{
			Application.LoadLevel("Scene_Env_003");
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2+64, 128, 64), "LEVEL4"))
		{
			Application.LoadLevel("Scene_Env_004");
		}else if (GUI.Button (new Rect (Screen.width/2-64, Screen.height/2+128, 128, 64), "LEVEL5"))
		{
			Application.LoadLevel("Scene_Env_005");
		}
	}
}
