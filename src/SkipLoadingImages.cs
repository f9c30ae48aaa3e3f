using UnityEngine;
public class SkipLoadingImages : MonoBehaviour
{
	//the button indicates that the control has to move the level 1
	public void ButtonPressed()
	{
		SoundPlayScript.Instance.playButtonPressed ();
		LoadingObjImages.SceneToLoad=LevelScript.LEVEL1;
		Application.LoadLevel (LevelScript.OBJECTIVELEVEL);

	}
}
