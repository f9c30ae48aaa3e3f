/*
 * Keeps the sound and music buttons in step with SoundPlayScript's static flags. Update repaints
 * both icons every frame, so a change made anywhere shows at once. Each toggle flips its flag and
 * saves 1 or 0 under Sound or Music.
 */
using UnityEngine;

public class SoundButtons : MonoBehaviour {

	public UnityEngine.UI.Image soundImage,musicImage;

	public Sprite soundOn,soundOff,musicOn,musicOff;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (SoundPlayScript.PLAY_MUSIC)
		{
			musicImage.sprite = musicOn;
		}
		else
		{
			musicImage.sprite = musicOff;
		}

		if (SoundPlayScript.PLAY_SOUND)
		{
			soundImage.sprite = soundOn;
		}
		else
		{
			soundImage.sprite = soundOff;
		}
	}
	
	public void changeSoundOption()
	{
		SoundPlayScript.Instance.playButtonPressed();
		
		if (SoundPlayScript.PLAY_SOUND)
		{
			PlayerPrefs.SetInt("Sound",0);
			SoundPlayScript.PLAY_SOUND = false;
		}
		else
		{
			PlayerPrefs.SetInt("Sound",1);
			SoundPlayScript.PLAY_SOUND = true;
		}
	}

	public void changeMusicOption()
	{
		SoundPlayScript.Instance.playButtonPressed();
		
		if (SoundPlayScript.PLAY_MUSIC)
		{
			// Music is stopped or started right away, while the sound toggle only changes its
			// flag.
			SoundPlayScript.Instance.stopBGMusic();
			PlayerPrefs.SetInt("Music",0);
			SoundPlayScript.PLAY_MUSIC = false;
		}
		else
		{
			SoundPlayScript.Instance.playGameBGMusic();
			PlayerPrefs.SetInt("Music",1);
			SoundPlayScript.PLAY_MUSIC = true;
		}
	}
}
