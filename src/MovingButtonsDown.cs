/*
 * Slides this object 0.05 units per frame, down to a y of -6 or back up to its remembered height,
 * while the matching flag is set.
 */
using UnityEngine;

public class MovingButtonsDown : MonoBehaviour {

public Vector3 tempPos;
public Vector3 downPos;
public bool moveDownBool;
public bool moveUpBool;
	// Use this for initialization
	void Start ()
	{
		downPos=new Vector3 (transform.position.x,-6f,0f);
		tempPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (moveDownBool)
		{
			if(transform.position.y > downPos.y)
			{
				transform.Translate (Vector3.down * 0.05f);
			}
		}
		if (moveUpBool)
		{
			if(transform.position.y < tempPos.y)
			{
				transform.Translate (Vector3.up * 0.05f);
			}
		}
	
	}
	
	void moveDown()
	{
		// The position when moveDown is called becomes the height that moveUp later climbs back
		// to.
		tempPos = transform.position;
		moveDownBool = true;
		moveUpBool = false;
	}
	
	void moveUp()
	{
		moveUpBool = true;
		moveDownBool = false;
	}

}
