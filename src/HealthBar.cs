using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	//the reference object so that to get the player health and max health
	public PlayerHealthScript playerHealth;
	
	//the health bar that is to filled up depending on the player health
	public  Image healthBar;

	//the value that represents the length of the health bar
	private float healthBarValue;

	// Use this for initialization
	void Start ()
	{
		//the reference onj is given the component that stores the health
		//related values
		playerHealth = GameObject.Find ("Player_Ragdoll").GetComponent<PlayerHealthScript>();

		healthBar = GetComponent<Image> ();
		healthBar.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//calculates the ratio of the player health to the player max health
		healthBarValue = playerHealth.healthValue / playerHealth.maxHealth;

		//fills the health bar by its value
		healthBar.fillAmount = healthBarValue;
	}
}
