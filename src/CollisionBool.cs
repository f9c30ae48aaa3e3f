/*
 * Holds one public flag, PlayAnimSafe; its Start and Update do nothing.
 */
using UnityEngine;

public class CollisionBool : MonoBehaviour
{

    public bool PlayAnimSafe;

	// Use this for initialization
	void Start ()
    {
 	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
