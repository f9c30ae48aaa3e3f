using UnityEngine;

public class OnEnemyCollision : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnControllerColliderHit (ControllerColliderHit hit) 
	{
		if (hit.gameObject.CompareTag ("Enemy")) {
		}
	}
}
