/*
 * Stores the current scene's name under LastLevel on start, the key the menu reads for Continue.
 */
using UnityEngine;

public class SaveSceneInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		PlayerPrefs.SetString("LastLevel",Application.loadedLevelName);
	}
}
