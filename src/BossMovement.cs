using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class BossMovement : MonoBehaviour
{
	//flag variables that denote on which side of the target the boss takes its position
	public bool left_BOOL;
	public bool right_BOOL;
	public bool up_BOOL;
	public bool down_BOOL;

	public bool targetNotAssigned;

	//target that is to be followerd
	public Transform target;

	//stores the target in this variable so that after the weapon is
	//obatined the target is changed back to the player
	public Transform tempTarget;

	//the navMesh object
	public NavMeshAgent agent;

	// the animator component
	public Animator anim;

	//stores the object of the Animation script
	public BossAnimation animationObj;

	//flag variable that denotes that the weapon is the character's fists
	public bool punch;

	//flag variable that denotes that the weapon is of base ball bat
	public bool baseBallWeapon;

	//flag variable that denotes that the weapon is the sword
	public bool swordWeapon;

	//flag variable that denotes that that weapon is the log
	public bool otherWeapon;

	//variable that stores the value of attack power depending one the weapon used
	public int attackPower;

	//the value that describes how long the character has to wait before finishing its attack
	public float attackTimeLimit;

	//keeps track of the time since the last attack was finished
	public float attackTimeCounter;

	//checks if the character has finished its attack
	public bool Attacked;

	//base ball bat object
	public GameObject baseBallBat;

	//hammer object
	public GameObject hammerWeapon;

	//base ball bat object that lies in the scene
	public GameObject baseBallBatPickup;

	//hammer object that lies in the scene
	public GameObject hammerWeaponPickup;

	//checks if the player has been followed once, so that
	//changing of target from target to weapon and vice versa
	//can happen only once
	private bool enableWeaponOnce;

	//returns the distancee between enemy and the target
	private float distanceFromTarget;

	//variable that checks if the enemy is following the target or not
	private bool following;

	//character controller
	private CharacterController cc;

	//target position
	private Vector3 targetPos;

	private Vector3 prevPos;

	//stores the positions that the enemy has to go
	private Vector3[] waypoint;

	//path object that contains the way point sor to reach the target
	private NavMeshPath targetPath;

	//checks if the enemy should move closer towards the player
	private bool attackPlayer=false;

	//values that represent the speed of the enemy
	private float moveSPeed;

	//flag variable that is used to set the values of distance and previous position
	//calculation only once
	private bool timerBool;

	//flag variable that is used to calcalculate the distance between the targets
	private bool executeOnlyOnce;

	//object reference to the health script
	HealthScript bossHealth;

	//inidicates if the enemy has to spawn back with 100% health after the base ball bat has been obtained
	private bool increaseHealthWithBat = true;
	
	//inidicates if the enemy has to spawn back with 100% health after the hammer has been obtained
	private bool increaseHealthWithHamer = true;

	// Use this for initialization
	void Start ()
	{
		resetValues ();
		//sets the attack power of the boss to the power of punch 
		//as the character is out of weapons
		if (punch)
		{
			attackPower=BossAttackPower.PUNCH_VALUE;
		}

		//sets the attack power of the boss depending on the weapon it has 
		//obtained.
		else if(baseBallWeapon)
		{
			attackPower=BossAttackPower.BAT_HIT_VALUE;
		}

		else if(swordWeapon)
		{
			attackPower=BossAttackPower.HAMMER_HIT_VALUE;
		}

		else if(otherWeapon)
		{
			attackPower=BossAttackPower.HAMMER_HIT_VALUE;
		}
	}
	
	void OnEnable()
	{
		resetValues ();
		//the pos correction is provided because the boss tends to go
		//into underlines due to the angle of the slop in the level
		if (Application.loadedLevelName == LevelScript.LEVEL3)
		{
			cc.stepOffset = 0.15f;
		}
	}

	//function that initializes all the variables
	void resetValues()
	{
		left_BOOL=false;
		right_BOOL=false;
		up_BOOL=false;
		down_BOOL=false;

		timerBool = true;
		executeOnlyOnce = true;
		
		//target to be followed is the player 
		targetPath = new NavMeshPath ();
		
		attackPlayer = false;
		
		targetNotAssigned = true;
		
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		
		tempTarget = target;
		
		getTargetPos ();
		
		//stores the component of type navMeshAgent
		agent = GetComponent<NavMeshAgent> ();
		
		//gets the animation script by searching all the childrens of the enemy
		for (int i=0; i<transform.childCount; i++) 
		{
			if (transform.GetChild (i).name == "BigBoss")
			{
				animationObj=transform.GetChild(i).GetComponent<BossAnimation>();
				break;
			}
		}
		
		//gets the character controller component from the enemy
		cc = GetComponent<CharacterController> ();
		
		//assigns the speed foe the boss
		moveSPeed = 3f;
		attackTimeLimit = Random.Range (0.95f, 1f);
		bossHealth=GetComponent<HealthScript>();
		enableWeaponOnce = true;
	}

	//calcuates the target position based on the allocated position by the 
	//position allocatiocatio
	void getTargetPos()
	{
		targetPos = target.position;
		
		if(EnemyPosAllocation.RIGHT_BOOL && targetNotAssigned || right_BOOL)
		{
			right_BOOL=true;
			targetPos.x += 0.5f;
			targetNotAssigned=false;
			EnemyPosAllocation.RIGHT_BOOL=false;
		}
		else if(EnemyPosAllocation.LEFT_BOOL && targetNotAssigned || left_BOOL)
		{
			left_BOOL=true;
			targetPos.x -= 0.5f;
			targetNotAssigned=false;
			EnemyPosAllocation.LEFT_BOOL=false;
			
		}
		else if(EnemyPosAllocation.UP_BOOL && targetNotAssigned || up_BOOL)
		{
			up_BOOL=true;
			targetPos.z += 0.5f;
			targetNotAssigned=false;
			EnemyPosAllocation.UP_BOOL=false;
			
		}
		else if(EnemyPosAllocation.DOWN_BOOL && targetNotAssigned || down_BOOL)
		{
			down_BOOL=true;
			targetPos.z -= 0.5f;
			targetNotAssigned=false;
			EnemyPosAllocation.DOWN_BOOL=false;
			
		}
		else
		{
			targetNotAssigned=true;
		}
	}
	
	//moves the boss towards the player one all the instances are taken care of.
	//like the enemy obtaining a weapon
	void moveCloserToPlayer ()
	{ 
		Vector3 moveDirection = target.position - transform.position;
		moveDirection += Physics.gravity;
		moveDirection = moveDirection.normalized;
		
		//the distance between and player and enemy has to be greater that 0.8f
		//for the enemy to follow the player, else it overlaps
		if (distanceFromTarget > 0.8f) 
		{
			cc.Move (moveDirection * moveSPeed * Time.deltaTime);
		}
	}
	
	//function that sets the weapon as a base ball bat
	public void enableBaseBall()
	{
		baseBallBat.SetActive (true);
		punch = false;
		baseBallWeapon = true;
		attackPower = BossAttackPower.BAT_HIT_VALUE;
		attackTimeLimit = Random.Range (0.95f, 1f);
		target = tempTarget;
		baseBallBatPickup.SetActive (false);
		bossHealth.addHealth (30);
	}
	
	//function that sets the weapon as a hammer
	public void enableHammer()
	{
		hammerWeapon.SetActive (true);
		baseBallBat.SetActive (false);
		baseBallWeapon = false;
		swordWeapon = true;
		attackPower = BossAttackPower.HAMMER_HIT_VALUE;
		attackTimeLimit = Random.Range (0.95f, 1f);
		target = tempTarget;
		hammerWeaponPickup.SetActive (false);
		bossHealth.addHealth (30);
	}
	
	void FixedUpdate ()
	{
//		check if the enemy has lost some of its health lesser that half its health
//		and greater that a quarter its health. if it the case then it gets back to
//		full health with a base ball bat
		if (bossHealth.getHealth () < bossHealth.maxHealth / 2 && bossHealth.getHealth () > bossHealth.maxHealth / 4 && enableWeaponOnce && increaseHealthWithBat) 
		{
			baseBallBatPickup.SetActive (true);
			target=baseBallBatPickup.transform;
			enableWeaponOnce = false;
		} 
		
		//check if the enemy has lost significant amount of health and the it still has the base ball baT.
		//if so the it tries to get back to full health by picking up the hammer
		else if (bossHealth.getHealth () < bossHealth.maxHealth / 2 && !increaseHealthWithBat && !enableWeaponOnce && increaseHealthWithHamer)
		{
			hammerWeaponPickup.SetActive (true);
			target=hammerWeaponPickup.transform;
			enableWeaponOnce = true;
		}
	}
	
	void Update ()
	{
		//check if the enemy is dead or not.
		if (!animationObj.enemy_Dead && !PlayerDestroyScript.PLAYER_DEAD) 
		{
			//gets the distance between the player and the enemy
			distanceFromTarget = Vector3.Distance (target.position, transform.position);
			
			//if the distance between the enemy and the player is close, then then
			//the enemy is made to attack the player.
			if(distanceFromTarget <= 1f)
			{
				attackPlayer=true;
				anim.SetBool ("Walk", false);
				following = false;
				moveCloserToPlayer ();
				
				//the enemy is made to walk to the target only when the player has killed
				//all the enemies in the level 5
			}else if ((distanceFromTarget > 1f && !targetNotAssigned && distanceFromTarget <= 20f 
			          && !animationObj.GotHit && timerBool || (target != null && target !=tempTarget)) && FinalLevelEnemyCount.KilledAllEnemies) 
			{
				anim.SetBool ("Walk", true);
				attackPlayer=false;
				following = true;
			} 
			
			else 
			{
				attackPlayer=false;
			}
			
			if (target !=tempTarget && distanceFromTarget <= 1f) 
			{
				//depending on the calamity the enemy has taken over time the boss 
				//obtains either one of the 2 weapons
				if (bossHealth.getHealth () < bossHealth.maxHealth / 2 && increaseHealthWithBat) 
				{
					enableBaseBall ();
					increaseHealthWithBat = false;
				} 
				else if (bossHealth.getHealth () < bossHealth.maxHealth / 2 && increaseHealthWithHamer) 
				{
					enableHammer ();
					increaseHealthWithHamer = false;
				}
			}
			
			if (targetNotAssigned) 
			{
				getTargetPos ();
			}
			
			//if the enemy has to follow the player/weapon, then the following statements are made true
			// the enemy has to follow the player only when the boss is in the walk phase, else it doesn't
			if (following && anim.GetCurrentAnimatorStateInfo (0).IsName ("Walk")) 
			{
				agent.enabled = true;
				
				//calculates the path for the enemy to reach the player/weapon
				//and stores it in the path variable
				calPath ();
				
				//enemy is made to move one the path is calculated
				moveCharacter ();

				//this op ensures that the boss does not get into an infinte loop of walk state
				if (cc.velocity.magnitude <= 0.8f && executeOnlyOnce)
				{
					prevPos=transform.position;
					executeOnlyOnce=false;
					StartCoroutine(checkPrevPos());
				}

				attackTimeCounter = 0f;
			} 
			
			else 
			{
				agent.enabled = false;
				
				//keeps track of time since the last attack was finished
				attackTimeCounter += Time.deltaTime;
				
				//if the time since the last attack is done then only the 
				//next attack can be done
				if (attackTimeCounter >= attackTimeLimit && !animationObj.GotHit && attackPlayer && target==tempTarget) 
				{
					//the if- else statement is made so that a random move is chosen inn order to make it look 
					//realistic. but the all the chosen attacks have same the same power
					if (punch && anim.GetCurrentAnimatorStateInfo (0).IsName ("Breath"))
					{
						anim.SetTrigger ("Puunch");
					} 
					
					else if (baseBallWeapon && anim.GetCurrentAnimatorStateInfo (0).IsName ("Breath"))
					{ 
						anim.SetTrigger ("Sword");
					}
					
					else if (swordWeapon && anim.GetCurrentAnimatorStateInfo (0).IsName ("Breath"))
					{
						anim.SetTrigger ("BaseBall");
					}
					
					//the attack is only recognized only after the attack is made
					//for the health calamity
					Attacked=true;
					attackTimeCounter = 0f;
				} 
			}

		if (Attacked) 
			{
				StartCoroutine (makeAttackFalse());
			}
		} 
		
		else 
		{
			//the enemyPosition variable is changed to null as the enemy is made null
			if (EnemyPosition.enemy == transform)
			{
				StartCoroutine(MakeEnemyNull());
			}
			
			agent.enabled = false;
		}
	}

	IEnumerator checkPrevPos()
	{
		yield return new WaitForSeconds (1f);
		float distance = Vector3.Distance (prevPos, transform.position);
		executeOnlyOnce = true;
		if (distance < 1f && timerBool) 
		{
			anim.SetBool("Walk",false);
			following=false;
			timerBool=false;
			StartCoroutine (changeTimerBool());
		}
	}
	
	IEnumerator changeTimerBool()
	{
		yield return new WaitForSeconds (5f);
		if (!timerBool || !executeOnlyOnce) 
		{
			timerBool=true;
			executeOnlyOnce=true;
		}
	}
	
	IEnumerator MakeEnemyNull()
	{
		yield return new WaitForSeconds (0.5f);
		EnemyPosition.enemy = null;
	}
	
	IEnumerator checkTargetAvailability()
	{
		yield return new WaitForSeconds (1f);
		getTargetPos ();
	}
	
	IEnumerator makeAttackFalse()
	{
		yield return new WaitForSeconds (0.75f);
		if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HammerAttack") && !anim.GetCurrentAnimatorStateInfo(0).IsName("BaseBallHit") 
		    && !anim.GetCurrentAnimatorStateInfo(0).IsName("Punch")) 
		{
			Attacked=false;
		}
	}
	
	//calculates the path that the enemy has to follow to reach the player/weapon
	void calPath()
	{
		getTargetPos ();
		if (!agent.CalculatePath (targetPos, targetPath))
		{
			makeFollowingFalse();
		}
	}
	
	void makeFollowingFalse()
	{
		anim.SetBool ("Walk", false);
		following = false;
		timerBool = false;
		StartCoroutine (changeTimerBool());
	}

	//moves the enemy on the calculated path
	void moveCharacter()
	{
		waypoint = targetPath.corners;
		for (int i=1; i<waypoint.Length; i++) 
		{
			Vector3 moveDirection = waypoint [i] - transform.position;
			
			//if the distance the enemy has to cover is long then the speed of the
			//enemy is high, else the speed of the enemy is low
			if(moveDirection.magnitude>10f)
			{
				moveSPeed=1.5f;
			}
			else
			{
				moveSPeed=3f;
			}
			
			//the enemy has to move as long as the distance directed to target is
			//greater that 0.1f, if it lesser than that then the target is achieved.
			//it moves only toward the first corner not yet achieved
			if(moveDirection.magnitude > 0.1f)
			{
				moveDirection=moveDirection.normalized;
				cc.Move (moveDirection * moveSPeed * Time.deltaTime);
				break;
			}
		}
	}

}
