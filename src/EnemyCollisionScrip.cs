/*
 * Logs which attacking body part touched this object: on a physics collision it checks the other
 * object's tag for a front leg, hand or back leg and prints a matching message.
 */
using UnityEngine;

public class EnemyCollisionScrip : MonoBehaviour
{

    public CollisionBool collisionBoolObj; 

	// Use this for initialization
	void Start ()
    {
 	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Fires only for non-trigger contacts, and contacts with any other tag print nothing.
    /// </summary>
    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag == "LegCollider")
        {
            
                print("Collided with leg");
            
        }
        else if (obj.gameObject.tag == "handCollider")
        {
                print("Collided with Hand");
            
        }
        else if (obj.gameObject.tag == "backLegCollider")
        {
                print("Collided with back leg");
            
        }
    }


}
