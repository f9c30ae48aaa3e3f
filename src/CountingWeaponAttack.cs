/*
 * Counts the uses left on a held weapon. Enabling it resets the count to 5, a pickup's
 * IncrementAttack flag refills it to 5 on the next Update, and reduceAttackCount removes one per
 * use. At 0, after five uses, it clears weaponActivated on the root MoveMentScript and hides the
 * parent weapon object.
 */
using UnityEngine;

public class CountingWeaponAttack : MonoBehaviour {

	public static bool IncrementAttack = false;
	public int Attack_Count = 5;
	private int tempAttack_Count = 5;

	void Start () {
	
		tempAttack_Count = Attack_Count;
	}


	void OnEnable()
	{
		Attack_Count = 5;
		IncrementAttack = false;
	}

	public void reduceAttackCount()
	{
		Attack_Count--;
	}


	void Update () {

		if (IncrementAttack)
		{
			Attack_Count = 5;
			IncrementAttack = false;
		}
	
		if (Attack_Count <= 0)
		{
			transform.root.GetComponent<MoveMentScript>().weaponActivated = false;
			transform.parent.gameObject.SetActive(false);
		}
	}
}
