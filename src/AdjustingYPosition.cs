/*
 * Keeps the parent's height near the ground using two downward rays from this object. An
 * Environment hit within 0.15 raises the parent 0.005 per frame, and no Environment hit within 0.2
 * lowers it 0.005 per frame.
 */
using UnityEngine;

public class AdjustingYPosition : MonoBehaviour {
	
	Vector3 tempPos;
	float tempYPos;
	RaycastHit hit1,hit2;
	
	float distance1 = 0.15f,distance2 = 0.2f;
	
	bool groundedShortRay,groundedLongRay,executeOnlyOnceUp=true,executeOnlyOnceDown=true;
	
	
	void Start () {
		groundedShortRay = false;
		groundedLongRay = false;
		
		executeOnlyOnceUp = true;
		executeOnlyOnceDown = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(Physics.Raycast(transform.position,-transform.up,out hit1,distance1))
		{
			
			// A hit on a collider without the Environment tag counts as no ground, so over such
			// colliders the parent sinks.
			if(hit1.collider.CompareTag("Environment"))
			{
				groundedShortRay = true;
				executeOnlyOnceDown = false;
				
			}
			else
			{
				groundedShortRay = false;
			}
		}
		else
		{
			groundedShortRay = false;
		}
		if(Physics.Raycast(transform.position,-transform.up,out hit2,distance2))
		{
			
			if(hit2.collider.CompareTag("Environment"))
			{
				groundedLongRay = true;
				
			}
			else
			{
				groundedLongRay = false;
			}
		}
		else
		{
			groundedLongRay = false;
		}
		
		
		// Between the two ray lengths nothing moves. With ground 0.1 below, the parent rises each
		// frame until the gap passes 0.15; with ground 0.3 below, it drops until the gap is under
		// 0.2. It settles with the ground 0.15 to 0.2 below.
		if(groundedShortRay)
		{
			tempPos = transform.parent.position;
			tempPos.y+=0.005f;
			transform.parent.position = tempPos;
		}
		
		
		
		
		
		if(!groundedLongRay)
		{
			tempPos = transform.parent.position;
			tempPos.y-= 0.005f;
			transform.parent.position = tempPos;
		}
		
	}
}
