using UnityEngine;

public class HealthScript : MonoBehaviour
{
	//variable that describes the health of a character
	public int healthValue = 30;

	//variable that is the same as the healthvalue but this value is never changed,
	//so that the value can be changed back if the enemy health drops significantly
	public int maxHealth;

	//the component that can indicate the type of the enemy
	private EnemyMovement enemyMovementScript;
	
	// Use this for initialization
	void Start ()
	{ 
		maxHealth = healthValue;
	}

	// used to setup the health values depending on the enemy type
	void OnEnable()
	{
		//increases the health if the enemy is the boss
		if (gameObject.name == "BossRagdoll")
		{
			healthValue=100;
		}

		else
		{
			//gets the component that can indicate the type of the enemy
			enemyMovementScript =GetComponent<EnemyMovement> ();
			//sets the health depending of the type of the enemy
			if (enemyMovementScript.easy)
			{
				healthValue=20;
			}
			else if(enemyMovementScript.normal)
			{
				healthValue=30;
			}
			else if(enemyMovementScript.hard)
			{
				healthValue=40;
			}

			if(gameObject.name == "MiniBoss")
			{
				healthValue=80;
			}
		}
		
		maxHealth = healthValue;
	}
	
	//returns the health
	public int getHealth()
	{
		return healthValue;
	}

	//returns the maximum possible health
	public int geMaxHealth()
	{
		return maxHealth;
	}

	//decreases the value of the health
	public void subtractHealth(int value)
	{
		if (healthValue > 0)
		{
			healthValue -= value;
		}else
		{
			healthValue=0;
		}
	}

//increases the health, this function is only used by the boss, after the boss has picked up a weapon
	public void addHealth (int value)
	{
		healthValue+=value;
		//checks if the health of the boss is greater than the maximum value
		//this if condition ensures that the boss does not get too strong
		if(healthValue >  maxHealth)
		{
			healthValue=maxHealth;
		}
	}
	

}
