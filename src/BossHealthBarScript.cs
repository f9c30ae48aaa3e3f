/*
 * Keeps a world-space health bar turned toward the main camera and fills it with the root object's
 * health fraction, so 30 of 120 fills 0.25.
 */
using UnityEngine;
using UnityEngine.UI ;

public class BossHealthBarScript : MonoBehaviour {
	public Image healthBar ;
	public HealthScript enemyHealth ;
	private float healthBarValue ;

	void Start () {
		enemyHealth = transform.root.gameObject.GetComponent<HealthScript>() ;
		healthBar = GetComponent<Image>() ;
		healthBar.fillAmount = 0 ;
	}
	
	void Update () {
		transform.LookAt(Camera.main.transform.position,-Vector3.up) ;
		healthBarValue = (float)enemyHealth.healthValue / enemyHealth.maxHealth ;
			healthBar.fillAmount = healthBarValue ;
	}
}
