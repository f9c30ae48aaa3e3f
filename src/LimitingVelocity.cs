/*
 * Each physics step writes a zero vector, together with zero angular velocity, to the attached
 * rigidbody, keeping it still.
 */
using UnityEngine;

public class LimitingVelocity : MonoBehaviour {

	Vector3 velocityVec;

	void Start () {
	
		velocityVec = Vector3.zero;
	}

	void FixedUpdate()
	{
		rigidbody.velocity = velocityVec;
		rigidbody.angularVelocity = Vector3.zero;
	}
}
