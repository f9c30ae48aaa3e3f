/*
 * At start, makeTrigger either turns every listed collider into a trigger and makes the rigidbody
 * kinematic, or makes them all solid with physics on. disableColliders later switches all of them
 * off.
 */
using UnityEngine;

public class MakeColliderTrigger : MonoBehaviour {

	public bool makeTrigger;
	
	public Collider[] colliders;
	
	public Rigidbody rigidbody;
	
	// Use this for initialization
	void Start () {
		
		// Replaces any assigned rigidbody with the one on this object, which must exist or Start
		// throws.
		rigidbody = GetComponent<Rigidbody>();
		
		if (makeTrigger)
		{
			for (int i=0;i<colliders.Length;i++)
			{
				colliders[i].isTrigger = true;
			}
			rigidbody.isKinematic = true;
		}
		else
		{
			for (int i=0;i<colliders.Length;i++)
			{
				colliders[i].isTrigger = false;
			}
			rigidbody.isKinematic = false;
		}
	}

	public void disableColliders()
	{
		for (int i=0;i<colliders.Length;i++)
		{
			colliders[i].enabled = false;
		}
	}
}
