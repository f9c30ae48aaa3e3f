/*
 * Watches the player's health and reacts once when it reaches zero. It plays the death animation,
 * slows time, sets PLAYER_DEAD to halt MoveMentScript, faces the enemy, records the scene for a
 * retry, and loads the game-over scene two seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerDestroyScript : MonoBehaviour {

	public static bool PLAYER_DEAD ;

	public PlayerHealthScript healthScript ;
	public Animator anim ;
	public Transform enemyObj ;
	private bool executeOnlyOnce ;
	public GameObject shadowProjector ;
	void Start () {
		// The flag is static and survives scene loads, so it is cleared again in each new scene.
		PLAYER_DEAD = false ;
		if(healthScript == null) {
			healthScript = GetComponent<PlayerHealthScript>() ;
		}

		if(anim == null) {
			anim = transform.GetChild(0).GetComponent<Animator>() ;
		}

		executeOnlyOnce = true ;
	}
	
	void Update () {
	
		if(healthScript.getHealth() <= 0 && executeOnlyOnce) {
			shadowProjector.SetActive(false) ;
			anim.SetTrigger("Dead") ;
			SlowMotionScript.SLOW_TIME_OBJ.playerSlowTime() ;
			PLAYER_DEAD = true ;
			if(enemyObj != null) {
				Vector3 temp = enemyObj.position ;
				temp.y = transform.position.y ;
				transform.LookAt(temp,Vector3.up) ; 
			}
			LoadingObjImages.SceneToLoad = Application.loadedLevelName ;
			StartCoroutine(makeGameOver()) ;
			executeOnlyOnce = false ;
		}
	}

	IEnumerator makeGameOver() {

		yield return new WaitForSeconds(2.0f) ;
		Application.LoadLevel(LevelScript.GAME_OVER_SCENE) ;

	}
}
