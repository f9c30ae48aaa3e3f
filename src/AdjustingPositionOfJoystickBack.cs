using UnityEngine;
using System.Collections;

public class AdjustingPositionOfJoystickBack : MonoBehaviour
{
	//the JoyStick
	public GUITexture joystick;

	// Use this for initialization
	void Start () 
	{
		//gets the reference of the button
		joystick = GameObject.Find ("Single Joystick").GetComponent<GUITexture>();
		StartCoroutine(ChangePixelInset());
	}

	IEnumerator ChangePixelInset()
	{
		//the changing of ths pixel inset happens with a time lag so as ti give time to
		//adjust the joystick button first
		yield return new WaitForSeconds (0.1f);
		//changes the position of the back of the joystick to that of the joystick
		transform.position = joystick.transform.position;
		//adjustst the height, width of the back(this) object to thatt of the button height amd width
		guiTexture.pixelInset = joystick.pixelInset;

	}

}
