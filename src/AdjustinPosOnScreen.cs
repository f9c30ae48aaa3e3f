using UnityEngine;

public class AdjustinPosOnScreen : MonoBehaviour
{
	//the position of the joystick
	private Vector3 joyPos;

	void Awake ()
	{
		//placing the joystick in a specific place in the screen
		joyPos = new Vector3 (0.05f, 0.05f, 0f);
		transform.position = joyPos;
		
		//the joystick is adusted in its width and height depending on the screen resolution of the device
		//and so it is easier to control the button
		if (Screen.width < 800) 
		{
			guiTexture.pixelInset = new Rect(10, 10, 120, 120);
			
		} 
		else if (Screen.width <= 900) 
		{
			guiTexture.pixelInset = new Rect(10, 10, 175, 175);
		}
		else if(Screen.width <= 1480)
		{
			guiTexture.pixelInset = new Rect(10, 10, 200, 200);
		} 

		else 
		{
			guiTexture.pixelInset = new Rect(10, 10, 200, 200);
		}
	}
}
