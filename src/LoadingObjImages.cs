/*
 * Runs the loading screen. It shows the splash sprite for the level named in the static
 * SceneToLoad, which the previous scene sets. It loads that level after 5 seconds, or at once when
 * the skip button is pressed.
 */
using UnityEngine;
using System.Collections;

public class LoadingObjImages : MonoBehaviour {

	public static string SceneToLoad; 

	public Sprite[] sprites;
	public UnityEngine.UI.Image imageToShow;

	private SoundPlayScript soundObject;

	// Use this for initialization
	void Start () {

		soundObject = SoundPlayScript.Instance;

		// Null means no scene set a target, so LEVEL1 is used with no ad; any set value, even an
		// empty string, shows an ad first.
		if (SceneToLoad == null)
		{
			SceneToLoad = LevelScript.LEVEL1;
		}
		else
		{
			soundObject.showAd();
		}

		// sprites needs five entries, one per level in order; other scene names leave the image
		// unchanged.
		if (SceneToLoad == LevelScript.LEVEL1)
		{
			imageToShow.sprite = sprites[0];
		}
		else if (SceneToLoad == LevelScript.LEVEL2)
		{
			imageToShow.sprite = sprites[1];
		}
		else if (SceneToLoad == LevelScript.LEVEL3)
		{
			imageToShow.sprite = sprites[2];
		}
		else if (SceneToLoad == LevelScript.LEVEL4)
		{
			imageToShow.sprite = sprites[3];
		}
		else if (SceneToLoad == LevelScript.LEVEL5)
		{
			imageToShow.sprite = sprites[4];
		}

		StartCoroutine(loadNextLevel());
	}

	IEnumerator loadNextLevel()
	{
		yield return new WaitForSeconds(5.0f);
		Application.LoadLevel(SceneToLoad);
	}

	public void skipToLevel()
	{
		SoundPlayScript.Instance.playButtonPressed();
		Application.LoadLevel(SceneToLoad);
	}
}
