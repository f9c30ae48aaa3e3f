/*
 * Holds a zero vector and a method that writes it, together with zero angular velocity, to the
 * attached rigidbody.
 */
using UnityEngine;

public class LimitingVelocity : MonoBehaviour {

	Vector3 velocityVec;

	void Start () {
	
		velocityVec = Vector3.zero;
	}

	void FIxedUpdate()
	{
		rigidbody.velocity = velocityVec;
		rigidbody.angularVelocity = Vector3.zero;
	}
}
