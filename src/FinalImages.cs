using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FinalImages : MonoBehaviour
{

	//varibale that indicates if the enemy is dead or the player is dead 
	public static bool ENEMY_DEAD=false;

	//the image that is displayed when the player dies or in the final level
	public GameObject playerKilleBossImage;

	//the image placeholder for the the player with the girl friend image
	public Image playerWithGF;

	//the player image
	public Sprite playerImage;

	//reference to the SoundPlayScript so that afte the final images are shown, 
	//ads can be shown
	private SoundPlayScript soundObject;

	void Awake ()
	{
		soundObject = SoundPlayScript.Instance;
	}

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1f;
//		shows the ad
		soundObject.showAd ();

		//the final image is to be displaayed only when the enemy is dead
		if (ENEMY_DEAD)
		{
			playerKilleBossImage.SetActive (true);
			playerWithGF.sprite = playerImage;

			StartCoroutine(deactivateImage());
		}
	}

	IEnumerator deactivateImage()
	{
		yield return new WaitForSeconds(3f);
		playerKilleBossImage.SetActive (false);
	}

	void OnDisable ()
	{
		ENEMY_DEAD=false;
	}
}
