/*
 * Spins its object around its own up axis every frame while the game is not paused, at a speed
 * that Start picks from the object's name.
 */
using UnityEngine;

public class WeaponRotation : MonoBehaviour {

	public float rotationSpeed; // ************** refernce to the speed the objects this script is attached to should rotate at
	
	void Start ()
	{
		if(transform.name == "Destination") //******** Rotate the destination for special character weapons at a slower speed so it doesn't look awful while it spins
		{
			rotationSpeed = 1.5f;
		}
		else
		{
			rotationSpeed = 10;
		}
	}
	
	void Update ()
	{
		if(PausingGame.GAME_PAUSED == false)  //***************** Ensure that if the game is paused, they don't mess up with the owrld position aesthetics
		{
			// Turns rotationSpeed degrees each frame, so at 10 it makes a full turn every 36
			// frames.
			transform.Rotate(Vector3.up*rotationSpeed);  // ********************** Keep spinning in the up direction = a circle axis-wise!!!
		}
	}
}
