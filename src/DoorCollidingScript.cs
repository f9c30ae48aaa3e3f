/*
 * A door trigger that sends a living player to the objective scene, but only once every
 * collectible flag on the player's MoveMentScript is set. It first stores the next level in
 * LoadingObjImages.SceneToLoad.
 */
using UnityEngine;
using UnityEngine.UI ;

public class DoorCollidingScript : MonoBehaviour {
	public PlayerHealthScript playerHealthScript ;
	public MoveMentScript playerMovement ;
	public GameObject joystickObj ;
	private int playerBoolIndex ;
	void Start () {
		playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<MoveMentScript>();
		playerHealthScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealthScript>();
		joystickObj = GameObject.Find("Single Joystick");
	}

	void Update() {
		// While the joystick object is missing it is looked up again each frame, so checkBoolIndex
		// has something to hide.
		if(joystickObj == null) {
			joystickObj = GameObject.Find("Single Joystick");
		}
	}
	
	void OnTriggerEnter(Collider obj) {
		if(obj.gameObject.CompareTag ("Player") && playerHealthScript.healthValue > 0) {
			// The loop stops at the first uncollected slot, so playerBoolIndex reaches noOfObjects
			// only when every flag is true. With 4 slots and slot 2 false, it stops at 2 and
			// nothing loads.
			for(playerBoolIndex = 0 ; playerBoolIndex < playerMovement.noOfObjects ; playerBoolIndex++) {
				if(playerMovement.objectsToNextLevel[playerBoolIndex] == false) 
				break ;
			}
			checkBoolIndex();
		}
	}

	void checkBoolIndex() {
		if(playerBoolIndex >= playerMovement.noOfObjects) {
			// Each level maps to its successor: LEVEL1 to LEVEL2, LEVEL2 to LEVEL3 and LEVEL3 to
			// LEVEL4. Any other scene loads nothing.
			if(Application.loadedLevelName == LevelScript.LEVEL1) {
				joystickObj.SetActive(false) ;
				LoadingObjImages.SceneToLoad = LevelScript.LEVEL2 ;
				Application.LoadLevel(LevelScript.OBJECTIVELEVEL) ;
			}
			if(Application.loadedLevelName == LevelScript.LEVEL2) {
				joystickObj.SetActive(false) ;
				LoadingObjImages.SceneToLoad = LevelScript.LEVEL3 ;
				Application.LoadLevel(LevelScript.OBJECTIVELEVEL) ;
			}
			if(Application.loadedLevelName == LevelScript.LEVEL3) {
				joystickObj.SetActive(false) ;
				LoadingObjImages.SceneToLoad = LevelScript.LEVEL4 ;
				Application.LoadLevel(LevelScript.OBJECTIVELEVEL) ;
			}
		}
	}
}
