/*
 * Turns animator parameter names into integer hashes once in Awake, which runs before any Start,
 * so other scripts can hand ints instead of strings to the Animator.
 */
using UnityEngine;

public class PlayerAnimationHashKeys : MonoBehaviour
{
	
	public int walkAnim;
	public int kickAnim ;
	public int punchAnim ;
	public int punch2Anim ;
	public int runAnim ;
	public int backKickAnim ;
	void Awake ()
	{
		
		walkAnim = Animator.StringToHash("Walk");
		kickAnim = Animator.StringToHash ("Kick") ;
		punchAnim = Animator.StringToHash ("Punch") ;
		punch2Anim = Animator.StringToHash ("Punch2") ;
		runAnim = Animator.StringToHash ("Run") ;
		backKickAnim = Animator.StringToHash ("BackKick") ;
	}
}
