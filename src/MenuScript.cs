/*
 * Drives the main menu. It reads the saved level name to decide whether Continue works, and each
 * button plays the click sound and then opens a scene. The target is passed through static fields
 * (SceneToLoad, HELP) that the next scene reads.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	
	string lastGameLevel;

	public GameObject continueButton;
	public Sprite continueDeactiveImage;

	// Use this for initialization
	void Start () {
		lastGameLevel = PlayerPrefs.GetString("LastLevel",string.Empty);

		// With no saved level there is nothing to continue, so the button is disabled and shown
		// with the inactive sprite.
		if (lastGameLevel == string.Empty)
		{
			continueButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
			continueButton.GetComponent<UnityEngine.UI.Image>().sprite = continueDeactiveImage;
		}
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(SoundPlayScript.Instance.exitGame());
		}
	}

	public void loadMenu()
	{
		SoundPlayScript.Instance.playButtonPressed();
		LoadingObjImages.SceneToLoad = string.Empty;
		Application.LoadLevel(LevelScript.LOADINGLEVEL);
	}

	public void continueGame()
	{
		SoundPlayScript.Instance.playButtonPressed();
		// Uses the name read in Start, which is not empty here because the button is disabled
		// otherwise.
		LoadingObjImages.SceneToLoad = lastGameLevel;
		Application.LoadLevel(LevelScript.OBJECTIVELEVEL);
	}

	public void gotoHelp()
	{
		SoundPlayScript.Instance.playButtonPressed();
		// Help and About share one scene, and this static flag tells it which content to show.
		ChangingHelpImage.HELP = true;
		Application.LoadLevel(LevelScript.HELPANDABOUT);
	}

	public void gotoAbout()
	{
		SoundPlayScript.Instance.playButtonPressed();
		ChangingHelpImage.HELP = false;
		Application.LoadLevel(LevelScript.HELPANDABOUT);
	}
}
