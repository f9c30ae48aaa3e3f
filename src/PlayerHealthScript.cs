using UnityEngine;

public class PlayerHealthScript : MonoBehaviour 
{
	//variable that describes the health of a character
	public float healthValue=30f;
	
	//variable that is the same as the healthvalue but this value is never changed,
	//so that the value can be changed back if the enemy health drops significantly
	public float maxHealth;

	// Use this for initialization
	void Start ()
	{
		maxHealth = healthValue;
	}
	
	
	//returns the health
	public float getHealth()
	{
		return healthValue;
	}
	
	//returns the maximum possible health
	public float getMaxHealth()
	{
		return maxHealth;
	}

	
	//decreases the value of the health
	public void subtractHealth(float value)
	{
		if (healthValue > 0f)
		{
			healthValue -= value;
		}else
		{
			healthValue=0f;
		}
	}
	
	//increases the health, never above the maximum value
	public void addHealth (float value)
	{
		healthValue+=value;
		//checks if the health is greater than the maximum value
		if(healthValue >  maxHealth)
		{
			healthValue=maxHealth;
		}
	}

}
