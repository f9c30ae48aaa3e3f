/*
 * Each frame, turns this object off once refObject is inactive in the hierarchy; nothing here
 * turns it back on.
 */
using UnityEngine;

public class DeactivateObject : MonoBehaviour {

	public GameObject refObject;

	// Update is called once per frame
	void Update () {
	
		if (!refObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
	}
}
