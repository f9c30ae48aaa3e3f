/*
 * Gives each object that carries it a value, set to 100 on Awake.
 */
using UnityEngine;

public class EnemyIdentifier : MonoBehaviour {
    public int value;

	void Awake () {
        value = 100;
	}

}
