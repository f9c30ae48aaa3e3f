/*
 * Watches objectToActivate and, once it goes inactive, waits waitTime (10 s) before reactivating
 * it along with particleObject. A second coroutine re-arms the watch one second after that.
 */
using UnityEngine;
using System.Collections;

public class ActivateObjectsAgain : MonoBehaviour {
	
	public GameObject objectToActivate ;
	public GameObject particleObject ;
	private float waitTime ;
	private bool makeObjActive ;
	void Start () {
		waitTime = 10 ;
		makeObjActive = true ;
	}
	
	void Update () {
		if(!objectToActivate.activeInHierarchy && makeObjActive) {
			StartCoroutine(activateObject()) ;
			// This is cleared so that Update starts only one timer per deactivation.
			makeObjActive = false ;
		}
	}

	IEnumerator activateObject() {
		yield return new WaitForSeconds(waitTime) ;
		objectToActivate.SetActive(true) ;
		particleObject.SetActive(true) ;
		StartCoroutine(makeBoolTrue()) ;
	}

	IEnumerator makeBoolTrue() {
		yield return new WaitForSeconds(1) ;
		makeObjActive = true ;
	}
}
