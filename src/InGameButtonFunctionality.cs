/*
 * Turns the joystick position and single-finger taps into public movement and attack flags that
 * other code reads each frame. Awake finds the joystick before Update first reads it, and Start
 * clears every flag. Each Update recomputes all eight direction flags from the joystick's x and y.
 * For a single touch, it maps the touch into world space and raycasts to find which attack button
 * was pressed, setting that button's flag and its pressed sprite. Holding the touch still or
 * lifting it clears the flags, and lifting also restores all three released sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameButtonFunctionality : MonoBehaviour {

	
	public bool moveUp, moveDown, moveLeft, moveRight, upRight, downRight, upLeft, downLeft; //*********************** I'm using these in the Player script when checking input for movement
	public bool frontKick, backKick, punch1, punch2; //*********************** I'm using these in the Player script when checking input for attacking
	
	private Vector3 touchPos;
	/// <summary>
	/// Kept between frames, so when touchCount is not 1 the phase checks below still use the touch
	/// stored in an earlier frame; only a single touch begins an attack, and a second finger clears
	/// the attack flags.
	/// </summary>
	private Touch touch;
	
	public Joystick joystick; //************** Reference to the joystick script that controls player movement

	public Collider2D frontKickButton, punchButton, backKickButton; //********* Colliders for the buttons of the player's attacks

	public Sprite kickButtonUp, kickButtonDown, punchButtonUp, punchButtonDown, backKickDown, backKickUp; //******* reference sprites for buttons that are pressed(down) and released(up) to help with visual appeal in the game
	
	void Awake()
	{
		// Needs a scene object named "Single Joystick" that carries a Joystick component, or
		// Update fails on its first read.
		joystick = GameObject.Find ("Single Joystick").GetComponent<Joystick>(); //************* Finding the correct joystick to work with movement
	}
	
	void Start ()
	{
		//************** Set all to false to start
		moveUp = false;
		moveRight = false;
		moveDown = false;
		moveLeft = false;
		upRight = false;
		downRight = false;
		upLeft = false;
		downLeft = false;

		frontKick = false;
		backKick = false;
		punch1 = false;
		punch2 = false;  // ************ not used but is a reference to being able to add another punch button probably to run flurry punches animation
	}
	
	/// <summary>
	/// Each direction owns a box in joystick space, and the boxes share no point, so at most one
	/// flag is true. For example, (0.7, 0.2) gives moveRight, (0.7, 0.6) gives upRight, and (0.3,
	/// 0.3) sets nothing.
	/// </summary>
	void Update ()
	{
		//*********** Using the joystick's x and y positions, determine if it's in one of the ranges to be moving in the corresponding direction
		if(joystick.position.x >= .5f && joystick.position.x <= 1 && joystick.position.y > -.5f && joystick.position.y < .5f)
		{
			moveRight = true;
		}
		else
		{
			moveRight = false;
		}

		if(joystick.position.x <= -.5f && joystick.position.x >= -1 && joystick.position.y > -.5f && joystick.position.y < .5f)
		{
			moveLeft = true;
		}
		else
		{
			moveLeft = false;
		}

		if(joystick.position.x >= -.5f && joystick.position.x <= .5f && joystick.position.y >= .5f && joystick.position.y <= 1)
		{
			moveUp = true;
		}
		else
		{
			moveUp = false;
		}

		if(joystick.position.x >= -.5f && joystick.position.x <= .5f && joystick.position.y <= -.5f && joystick.position.y >= -1)
		{
			moveDown = true;
		}
		else
		{
			moveDown = false;
		}

		// Diagonals need x strictly past ±0.5, so a point on the edge such as (0.5, 0.7) or (-0.5,
		// 0.7) counts as moveUp and not a diagonal.
		if(joystick.position.x > .5f && joystick.position.x <= 1 && joystick.position.y >= .5f && joystick.position.y <= 1)
		{
			upRight = true;
		}
		else
		{
			upRight = false;
		}

		if(joystick.position.x < -.5f && joystick.position.x >= -1 && joystick.position.y >= .5f && joystick.position.y <= 1)
		{
			upLeft = true;
		}
		else
		{
			upLeft = false;
		}

		if(joystick.position.x > .5f && joystick.position.x <= 1 && joystick.position.y <= -.5f && joystick.position.y >= -1)
		{
			downRight = true;
		}
		else
		{
			downRight = false;
		}

		if(joystick.position.x < -.5f && joystick.position.x >= -1 && joystick.position.y <= -.5f && joystick.position.y >= -1)
		{
			downLeft = true;
		}
		else
		{
			downLeft = false;
		}

		//**************** Attacks
		if(Input.touchCount == 1)
		{
			touch = Input.GetTouch(0);  //************Set a variable to check the touch's information - position, what phase it's in, etc...
			touchPos = camera.ScreenToWorldPoint(touch.position); //******* Position on the screen relative to the game looking up the screen to the sky
		}

		if(Input.touchCount == 1 && touch.phase == TouchPhase.Began)   // ************** Was the buttton just first clicked down?
		{
			Vector2 touchPosition = new Vector2(touchPos.x, touchPos.y); // *************** Convert the touch position for raycasting with next variable
			// Casts at the touch point alone, and the result is compared against the three button
			// colliders below.
			RaycastHit2D someHit = Physics2D.Raycast(touchPosition, Vector2.zero); // *********** Gather the collider information from where the touch began
			
			if(someHit.collider == frontKickButton)  //*********** If the collider's hit is that of the front kick button
			{
				frontKick = true;  // ************** Set the bool correctly
				// Swaps the sprite on the object that was hit, which is the matching button
				// whenever the collider check passed.
				someHit.transform.GetComponent<SpriteRenderer>().sprite = kickButtonDown; // ************** Change the sprite to the button that is pressed down so that it looks like a 3D button
			}
			
			if(someHit.collider == punchButton)
			{
				punch1 = true;
				someHit.transform.GetComponent<SpriteRenderer>().sprite = punchButtonDown;
			}
			
			if(someHit.collider == backKickButton)
			{
				backKick = true;
				someHit.transform.GetComponent<SpriteRenderer>().sprite = backKickDown;
			}
		}

		// Flags set on Began stay true through Moved frames and are cleared once the finger holds
		// still or lifts, or another finger touches.
		if(touch.phase == TouchPhase.Stationary || Input.touchCount > 1)  // *********************** When a touch is held still on the screen
		{
			frontKick = false;   // ************************* Resetting the bools for attacking
			punch1 = false;
			backKick = false;
		}

		if(touch.phase == TouchPhase.Ended)   // *********** When the touch ends, set the bools again
		{
			frontKick = false;
			punch1 = false;
			backKick = false;

			// Restores all three buttons, whichever one was pressed.
			frontKickButton.GetComponent<SpriteRenderer>().sprite = kickButtonUp; //******** Changing the sprites back to their releasem state
			punchButton.GetComponent<SpriteRenderer>().sprite = punchButtonUp; //********** ^
			backKickButton.GetComponent<SpriteRenderer>().sprite = backKickUp; //********** ^
		}

	}
}
