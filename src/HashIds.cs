/*
 * Awake converts animator state names to hash ints once, before any Start runs. The ints can then
 * be compared with animator state info or passed to Animator calls without string lookups.
 */
using UnityEngine;

public class HashIds : MonoBehaviour {

	public int walkState;
	public int idle1State;
	public int runState;
	public int frontKickState;
	public int punchState;
	public int punch2State;
	public int backKickState;
	public int idle2State;
	public int missThePunchState;
	public int getPunchFrontState;
	public int getPunchBackState;
	public int getWeaponState;

	void Awake () 
	{
		walkState = Animator.StringToHash("Walk");
		runState = Animator.StringToHash("Run");
		frontKickState = Animator.StringToHash("Kick");
		punchState = Animator.StringToHash("Punch");
		punch2State = Animator.StringToHash("Punch2");
		backKickState = Animator.StringToHash("BackKick");
		getWeaponState = Animator.StringToHash("Weapon");
	}
}
