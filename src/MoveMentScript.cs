/*
 * Drives the player. Each Update it shows a weapon requested through the static BAT_BOOL,
 * SWORD_BOOL or LOG_BOOL flags, turns joystick input into camera-relative motion for the
 * CharacterController, sets the walk animation, and turns button presses into animator triggers.
 * Attack flags such as Kicked and punched block repeats until timed coroutines clear them, and
 * makeThemFalseOnce lets one such timer start at a time. It also holds the per-level collectible
 * flags that SplObjectScript sets and DoorCollidingScript reads; UpdateTaskBar fires
 * changeTaskBarValue when all are true.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (CharacterController))]
public class MoveMentScript : MonoBehaviour {
	public delegate void ChangeTaskBar() ;
	/// <summary>
	/// Holds one flag per collectible in the level, with noOfObjects as its length; Start sets both
	/// for LEVEL1 to LEVEL3.
	/// </summary>
	public bool[] objectsToNextLevel ;
	public float speed = 5.0f ;
	public int noOfObjects ;
	public HashIds hashIdObj ;
	public Animator playerAnimator ;
	private CharacterController cc ;
	public Joystick joy ;
	public float moveX ;
	public float moveY ;
	public  Vector3 velocity ;
	public Transform cameraTransform ;
	private  Transform thisTransform ;
	public Vector3 horizontalVelocity ;
	private Vector3 movement  ;
	public  float tempDistance ;
	public float minDistance ;
	private float rotation ;
	public static bool Kick ;
	public static bool Punch ;
	public static bool Punch2 ;
	public static bool BackKick ;
	private float inAirMultiplier = 0.5f ;
	public static bool WeaponAttack ;
	public static bool Attacking ;
	public bool Kicked ;
	public bool punched ;
	public bool backKicked ;
	public bool makeThemFalseOnce ;
	private bool callAnimationOnce = true ;
	public InGameButtonFunctionality buttonObj ;
	public  GameObject baseBallBat ;
	public  GameObject  sword ;
	public  GameObject logWeapon ;
	public static bool BAT_BOOL ;
	public static bool SWORD_BOOL ;
	public static bool LOG_BOOL ;
	public bool weaponActivated ;

	private Vector2 absJoyPos ;

	/// Event hook. Set to receive all updates across all instances.

	public static ChangeTaskBar changeTaskBarValue ;

	void Start () {
		speed = 5f ;
		cc = GetComponent<CharacterController> ();
		thisTransform = transform ;
		velocity = Vector3.zero ;
		cameraTransform = GameObject.FindGameObjectWithTag ("MainCamera").transform ;
		// The collectible counts are 1, 4 and 1 for these three levels. Any other scene keeps
		// whatever array was assigned in the inspector.
		if (Application.loadedLevelName == LevelScript.LEVEL1) {
			noOfObjects = 1 ;
			objectsToNextLevel = new bool[noOfObjects] ;
			makeFalse ();
		} 
		if (Application.loadedLevelName == LevelScript.LEVEL2) {
			noOfObjects = 4 ;
			objectsToNextLevel = new bool[noOfObjects] ;
			makeFalse ();
		} 
		if (Application.loadedLevelName == LevelScript.LEVEL3) {
			noOfObjects = 1 ;
			objectsToNextLevel = new bool[noOfObjects] ;
			makeFalse ();
		} 
		Kicked = false ;
		backKicked = false ;
		punched = false ;
		makeThemFalseOnce = true ;
	}

	void makeFalse() {
		for(int i = 0 ; i < noOfObjects ; i++) {
			objectsToNextLevel[i] = false ;
		}
	}

	/// <summary>
	/// Returns at the first false flag, so listeners hear only when every collectible is in. If
	/// nobody has subscribed, nothing happens.
	/// </summary>
	public void UpdateTaskBar() {
		for(int i = 0 ; i < noOfObjects ; i++) {
			if(objectsToNextLevel[i] == false) {
				return ;
			}
		}
		/* dispatch event */
		if (changeTaskBarValue != null)
			changeTaskBarValue();
	}

	void Update() {
		// Once the player is dead, the whole update is skipped, including movement and input.
		if(!PlayerDestroyScript.PLAYER_DEAD) {
		// Weapon requests are one-shot: the chosen weapon is shown, the other two are hidden, and
		// the flag is cleared. Only one request is handled per frame, checked in bat, sword, log
		// order.
		if(BAT_BOOL) {
			baseBallBat.SetActive(true);
			sword.SetActive(false);
			logWeapon.SetActive(false);
			weaponActivated = true ;
			BAT_BOOL = false ;
		} else if(SWORD_BOOL) {
			sword.SetActive(true);
			baseBallBat.SetActive(false);
			logWeapon.SetActive(false);
			weaponActivated = true ;
			SWORD_BOOL = false ;
		} else if(LOG_BOOL) {
			logWeapon.SetActive(true);
			baseBallBat.SetActive(false);
			sword.SetActive(false);
			weaponActivated = true ;
			LOG_BOOL = false ;
		}

		if(joy != null) {
			// The joystick axes map onto the camera's x and z. The y component is then flattened
			// and the vector normalized so camera pitch does not slow the player.
			movement = 
				cameraTransform.TransformDirection(new Vector3(joy.position.x,0,joy.position.y)) ;
			
			movement.y = 0;
			movement.Normalize();
			absJoyPos = new Vector2 (Mathf.Abs(joy.position.x), Mathf.Abs(joy.position.y)) ;
			// Speed scales with the larger stick axis, so a stick at (0.3, -0.8) gives 5 × 0.8 = 4
			// units per second.
			movement *= speed * (absJoyPos.x > absJoyPos.y ? absJoyPos.x : absJoyPos.y );
		}

		 // While airborne, vertical velocity gains gravity each frame and horizontal control is
		 // halved. On the ground it is reset so it cannot build up.
		 if(!cc.isGrounded) {
			velocity.y += Physics.gravity.y * Time.deltaTime ;
			movement.x *= inAirMultiplier ;
			movement.z *= inAirMultiplier ;
		} else {
			velocity.y = 0 ;
		}

		movement += velocity ;
		// Physics.gravity is added on top every frame, giving a constant downward push even when
		// grounded. The sum is then scaled to this frame's distance.
		movement += Physics.gravity ;
		movement *= Time.deltaTime ;

		// Movement is skipped while any attack or hit state plays in layer 0, which holds the
		// player in place for the animation.
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront"))
		cc.Move(movement);


		// callAnimationOnce makes the walk bool change only on the transition between moving and
		// idle, not every frame. 0.1 is the dead zone on either axis.
		if(absJoyPos.x > 0.1f || absJoyPos.y > 0.1f) {
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName ("walk")) {
				if(callAnimationOnce) {
					playerAnimator.SetBool (hashIdObj.walkState, true);
					callAnimationOnce = false ;
				}
			}
		}
		else if(absJoyPos.x < 0.1f && absJoyPos.y < 0.1f ) {
			   if(!callAnimationOnce) {
				playerAnimator.SetBool(hashIdObj.walkState , false) ;
				callAnimationOnce = true ;
			}
		}

		FaceMovementDirection() ;
		
		// Every frame in which Attacking is set starts another HittingPlayer, and the first one to
		// finish clears Attacking after 0.65 s.
		if(Attacking)
			StartCoroutine(HittingPlayer());
		
		// Attack buttons are read only while the button panel is active in the hierarchy.
		if(buttonObj.gameObject.activeInHierarchy) {
			 if(buttonObj.frontKick && Kicked == false) {
				// Front kicks and punches first turn the player toward a nearby enemy; the back
				// kick does not.
				LookAtEnemie() ;
				Kicked = true ;
				Attacking = true ;
				playFrontKickAnim() ;
			}
			if(buttonObj.punch1 && punched == false) {
				LookAtEnemie() ;
				punched = true ;
				Attacking = true ;
			
			// With a weapon shown, every punch press becomes a weapon attack. Otherwise
			// Random.Range(1,4) picks 1, 2 or 3, because the integer upper bound is excluded.
			if(weaponActivated) 
				playWeaponAnim() ;
			else {
				int randomPunch = Random.Range(1,4) ;
				switch(randomPunch) {
				case 1:playpunch1Anim() ;
					break ;
				case 2:playpunch2Anim() ;
					break ;
				case 3:playpunch3Anim() ;
					break ;
				}
			}
			}
			if(buttonObj.backKick && backKicked == false) {
				backKicked = true ;
				Attacking = true ;
				playBackKickAnim() ;
			}
			
		}
		
		// A new reset timer starts only while makeThemFalseOnce is set. If several flags are
		// pending, kick, punch, Punch2 and back kick are checked in that order.
		if(Kicked && makeThemFalseOnce) {
			makeThemFalseOnce = false ;
			StartCoroutine(MakeKICKFalse());
		}
		
		if(punched && makeThemFalseOnce) {
			makeThemFalseOnce = false ;
			StartCoroutine(MakePUNCHFalse());
		}
		
		if(Punch2 && makeThemFalseOnce) {
			makeThemFalseOnce = false ;
			StartCoroutine(MakePUNCH2False());
		}
		
		if(backKicked && makeThemFalseOnce) {
			makeThemFalseOnce = false ;
			StartCoroutine(MakeBACKKICKFalse());
		}
	 }
   }

	void FaceMovementDirection() {
		// Velocity is negated here and again below, so the player ends up facing its actual
		// horizontal motion. Below a magnitude of 0.1 the heading is kept, so standing still does
		// not snap the rotation.
		horizontalVelocity = cc.velocity * -1 ;
		horizontalVelocity.y = 0 ;
		
		if (horizontalVelocity.magnitude > 0.1)
			thisTransform.forward = -horizontalVelocity.normalized;
		
	}

	/// <summary>
	/// Turns only toward an enemy closer than minDistance, using the player's own height for the
	/// target so the body stays upright.
	/// </summary>
	void LookAtEnemie() {
			if(EnemyPosition.enemy != null) {
			tempDistance = Vector3.Distance (transform.position, EnemyPosition.enemy.position); // calculate distance to enemy
			if(Mathf.Abs(tempDistance) < minDistance) {
			Vector3 temp = EnemyPosition.enemy.position ;
						temp.y = transform.position.y ;
						transform.LookAt(temp,Vector3.up) ; 
			}
		}
	}

	/// <summary>
	/// Each reset waits a fixed time (0.83, 0.4, 0.65 or 0.81 s) before allowing that attack again
	/// and reopening the timer slot.
	/// </summary>
	IEnumerator MakeKICKFalse() {

		yield return new WaitForSeconds(0.83f) ;
		Kicked = false ;
		makeThemFalseOnce = true ;
	}

	IEnumerator MakePUNCHFalse() {

		yield return new WaitForSeconds(0.4f) ;
		punched = false ;
		makeThemFalseOnce = true ;
	}

	IEnumerator MakePUNCH2False() {

		yield return new WaitForSeconds(0.65f) ;
		Punch2 = false ;
		makeThemFalseOnce = true ;
	}

	IEnumerator MakeBACKKICKFalse() {
		yield return new WaitForSeconds(0.81f) ;
		backKicked = false ;
		makeThemFalseOnce = true ;
	}

	/// <summary>
	/// This also sets makeThemFalseOnce, reopening the reset-timer slot.
	/// </summary>
	IEnumerator HittingPlayer() {

		yield return new WaitForSeconds(0.65f) ;
		Attacking = false ;
		makeThemFalseOnce = true ;
	}

	void playWeaponAnim() {
		// Each play method fires its trigger only when layer 0 is not already in an attack or hit
		// state. A press during an animation still sets its flag and starts its timer, but no
		// trigger fires.
		if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Sword"))
			if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("frontKick"))
				if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("backKick"))
					if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("punch"))
						if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("punch2"))
							if (!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("getPunchFront")) {
								WeaponAttack = true ;
								playerAnimator.SetTrigger (hashIdObj.getWeaponState) ;
							}
	}

	void playFrontKickAnim() {
		if(!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Sword"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront")) {
			Kick  = true ;
			playerAnimator.SetTrigger(hashIdObj.frontKickState) ;
		}
	}
	
	void playBackKickAnim() {
		if(!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Sword"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch3_new"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront")) {
			BackKick = true ;
			playerAnimator.SetTrigger(hashIdObj.backKickState) ;
		}
	}

	void playpunch1Anim() {
		if(!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Sword"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch3_new"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront")) {
			Punch = true ;
			playerAnimator.SetTrigger(hashIdObj.punchState) ;
		}
	}

	void playpunch3Anim() {
		if(!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Sword"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch3_new"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront")) {
			Punch2 = true ;
			// Fires the "Punch3" trigger by name but sets Punch2, so MakePUNCH2False is what
			// clears it.
			playerAnimator.SetTrigger("Punch3") ;
		}
	}

	void playpunch2Anim() {
		if(!playerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Sword"))
		if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch3_new"))
			if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("frontKick"))
				if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("backKick"))
					if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
						if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch2"))
						if(!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("getPunchFront")) {
			Punch2 = true ;
			playerAnimator.SetTrigger(hashIdObj.punch2State) ;
		}
	}
}
