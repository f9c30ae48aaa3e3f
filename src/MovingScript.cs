/*
 * Moves the object with the arrow keys at 5 units per second per key. Held keys add up, so Up plus
 * Right moves diagonally at about 7 units per second.
 */
using UnityEngine;

public class MovingScript : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKey (KeyCode.UpArrow))   //for forward
		{
			transform.Translate(Vector3.forward * 5 * Time.deltaTime);
		}
		
		if(Input.GetKey (KeyCode.DownArrow))   //for backward
		{
			transform.Translate(-Vector3.forward * 5 * Time.deltaTime);
		}
		
		if(Input.GetKey (KeyCode.RightArrow))   //for right
		{  
			transform.Translate(Vector3.right * 5 * Time.deltaTime);
		}
		
		if(Input.GetKey (KeyCode.LeftArrow))   //for left
		{
			transform.Translate(-Vector3.right * 5 * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.name != "ground")
		{
		}

	}
}
