/*
 * Starts AdSdk in Awake, then, two seconds after Start, configures it and calls activityStart from
 * a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Calling9Games : MonoBehaviour 
{

	// Use this for initialization
	void Awake () {
		AdSdk.start();
	}

	void Start ()
	{
		StartCoroutine(call9Games());
	}

	IEnumerator call9Games()
	{
		yield return new WaitForSeconds(2f);
		AdSdk.setLocationQuantity(1);
		AdSdk.activityStart();
		AdSdk.setTimeChestAnimation(true);
	}
}
