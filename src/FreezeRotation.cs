/*
 * A request through the static setCharRight makes the rigidbody kinematic on the next Update for
 * 0.25 seconds, then restores physics with zero linear and angular velocity. The flag is cleared
 * at once, so each request starts only one coroutine.
 */
using UnityEngine;
using System.Collections;

public class FreezeRotation : MonoBehaviour {

	private Vector3 tempRotations;

	public static bool setCharRight = false;

	// Use this for initialization
	void Start () {
	
		tempRotations = Vector3.zero;
		tempRotations.y = transform.rotation.y;
		setCharRight = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (setCharRight)
		{
			rigidbody.isKinematic = true;
			StartCoroutine(makeBoolFalse());
			setCharRight = false;
		}

	}

	IEnumerator makeBoolFalse()
	{
		yield return new WaitForSeconds(0.25f);
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
}
