/*
 * Runs the skip button: it plays the button sound, turns on the camera's follow script, and hides
 * the assigned canvas.
 */
using UnityEngine;

public class InGameSkip : MonoBehaviour
{
	public GameObject cameraObject;
	
	public GameObject canvas;

	// Use this for initialization
	void Start ()
	{
		cameraObject = GameObject.Find ("Camera");
	}
	

	
	public void buttonPressed ()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		
		cameraObject.GetComponent<CameraFollowScript> ().enabled = true;
		
		canvas.SetActive (false);
	}
}
