/*
 * Handles what touches the player. Enemy hits take health and queue a punched reaction, while
 * weapon and health pickups set shared flags or add health and then disappear. OnTriggerEnter
 * records a hit in gotHitByEnemy, and FixedUpdate later fires GetPunched once the player's own
 * attack is over.
 */
using UnityEngine;

public class PlayerReactionScript : MonoBehaviour {

	public Animator anim;
	public bool gotHitByEnemy;

	public PlayerHealthScript playerHealth;
	public PlayerDestroyScript playerDestroyObj;

	BossMovement bossScriptObj;
	EnemyMovement enemyScriptObj;

	private int healthIncrement = 15;
	private float rotTimeLimit;
	private float rotTimeCounter;

	private SoundPlayScript soundObject;

	// Use this for initialization
	void Start () {

		gotHitByEnemy = false;

		rotTimeLimit = 3;

		anim = GetComponent<Animator>();

		// Inspector references take priority; otherwise the components are taken from the root
		// object.
		if (playerHealth == null)
		{
			playerHealth = transform.root.GetComponent<PlayerHealthScript>();
		}

		if (playerDestroyObj == null)
		{
			playerDestroyObj = transform.root.GetComponent<PlayerDestroyScript>();
		}

		soundObject = SoundPlayScript.Instance;
	}
	
	void FixedUpdate () {

		// The flag is not cleared while the player is attacking, so a hit taken during an attack
		// plays its reaction once the attack ends.
		if (!MoveMentScript.Attacking && gotHitByEnemy && !PlayerDestroyScript.PLAYER_DEAD)
		{
			anim.SetTrigger("GetPunched");
			gotHitByEnemy = false;
		}
	}

	void CheckRotationOfPlayer()
	{
		if (transform.eulerAngles.x != 0 || transform.eulerAngles.z != 0)
		{
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.CompareTag("Enemy"))
		{
			// The boss is recognised by its root object's name, and every other enemy must have an
			// EnemyMovement on its root.
			if (obj.transform.root.name == "BossRagdoll")
			{
				bossScriptObj = obj.transform.root.GetComponent<BossMovement>();
				// Damage counts only while the attacker's Attacked flag is set, and the flag is
				// cleared afterwards, so one attack deals damage once even if several of its
				// colliders enter.
				if (bossScriptObj.Attacked)
				{
					gotHitByEnemy = true;
					playerHealth.subtractHealth(bossScriptObj.attackPower);

					if (playerHealth.getHealth() <= 0)
					{
						playerDestroyObj.enemyObj = obj.transform;
					}

					soundObject.playPlayerHitSound();

					bossScriptObj.Attacked = false;
				}
			}
			else
			{
				enemyScriptObj = obj.transform.root.GetComponent<EnemyMovement>();
				if (enemyScriptObj.Attacked)
				{
					// Makes the hitter the shared target, so LookAtEnemy, which reads
					// EnemyPosition.enemy, turns toward it.
					EnemyPosition.enemy = obj.transform;
					gotHitByEnemy = true;
					playerHealth.subtractHealth(enemyScriptObj.attackPower);

					if (playerHealth.getHealth() <= 0)
					{
						playerDestroyObj.enemyObj = obj.transform;
					}

					soundObject.playPlayerHitSound();

					enemyScriptObj.Attacked = false;
				}
			}
		}

		if (obj.gameObject.CompareTag("BaseBallBat"))
		{		
			MoveMentScript.BAT_BOOL = true;
			// A pickup refills the weapon's use count through CountingWeaponAttack's static flag,
			// and hiding the pickup stops it from triggering again.
			CountingWeaponAttack.IncrementAttack = true;
			obj.gameObject.SetActive(false);
			soundObject.playItemPickupSound();
		}
		else if (obj.gameObject.CompareTag("Sword"))
		{
			MoveMentScript.SWORD_BOOL = true;
			CountingWeaponAttack.IncrementAttack = true;
			obj.gameObject.SetActive(false);
			soundObject.playItemPickupSound();
		}
		else if (obj.gameObject.CompareTag("Log"))
		{
			MoveMentScript.LOG_BOOL = true;
			CountingWeaponAttack.IncrementAttack = true;
			obj.gameObject.SetActive(false);
			soundObject.playItemPickupSound();
		}

		if (obj.gameObject.CompareTag("HealthBox"))
		{
			playerHealth.addHealth(healthIncrement);
			obj.gameObject.SetActive(false);
			soundObject.playItemPickupSound();
		}
	}
}
