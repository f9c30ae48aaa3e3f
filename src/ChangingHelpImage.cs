using UnityEngine;
using UnityEngine.UI;

public class ChangingHelpImage : MonoBehaviour
{
	//varibale that indicates if the image that is to be shown is help or 
	//the about image
	public static bool HELP=true;

	//the image for the help
	public Sprite helpImage;
	
	//the image for the about state
	public Sprite aboutImage;

	// Use this for initialization
	public void Start ()
	{
		//if the help bool is true then the help image is shwon, else the
		//about image is shown
		if(HELP)
		{
			GetComponent<Image>().sprite=helpImage;
		}

		else
		{
			GetComponent<Image>().sprite=aboutImage;
		}
	}

//	moves back to meenu
	public void goBack ()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		Application.LoadLevel (LevelScript.MENULEVEL);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			SoundPlayScript.Instance.playButtonPressed ();
			Application.LoadLevel (LevelScript.MENULEVEL);
		}
	}
}
