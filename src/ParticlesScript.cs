/*
 * Destroys any copy 1.2 seconds after start unless it is named particleEffect. Every frame it
 * turns the object toward the main camera using a downward up vector.
 */
using UnityEngine;

public class ParticlesScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (gameObject.name != "particleEffect")
		{
			Destroy(gameObject,1.2f);	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.LookAt(Camera.main.transform.position,-Vector3.up);
	}
}
