/*
 * Pauses and resumes the game through Time.timeScale and the pause menu canvas, and keeps the
 * background music in step. Start sets the game running, hides the canvas, hooks pauseGame and
 * resumeGame to the static events, which OnDestroy unhooks, and starts the music after 0.2 s.
 * Escape pauses through the pause event while running and resumes while stopped, and losing app
 * focus also pauses. While timeScale is 0, Update pauses the music again on any frame where it is
 * playing.
 */
using UnityEngine;
using System.Collections;

public class PausingGame : MonoBehaviour
{
    public static  bool GAME_PAUSED;
    public bool doItOnce;
	public GameObject pauseMenuobjects;

	public delegate void PauseState();
	public static event PauseState pause;
	public static event PauseState resume;

    public SoundPlayScript soundObject;

	void Start ()
	{
        // timeScale is global and lasts across scene loads, so a scene left while paused would
        // otherwise start frozen.
        Time.timeScale = 1;
		GAME_PAUSED = false;
        doItOnce = false;
		pauseMenuobjects = GameObject.Find("PauseMenu_Canvas");
		if(pauseMenuobjects != null)
		{
			pauseMenuobjects.SetActive(false);
		}
		pause += pauseGame;
		resume += resumeGame;
        soundObject = SoundPlayScript.Instance;
        StartCoroutine(playBGMusic());
        GamePauseMenu.resume += resumeGame;
	}

    IEnumerator playBGMusic()
    {
        yield return new WaitForSeconds(0.2f);
        soundObject.playBGMusic();
    }

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Time.timeScale == 1)
			{
				if (pause != null)
				{
					pause();
				}
			}
			else if (Time.timeScale == 0)
			{
				// Resuming calls resumeGame directly; the resume event only has to have a
				// subscriber for this to run.
				if (resume != null)
				{
					resumeGame();
				}
			}
		}


        if (Time.timeScale == 0)
        {
            if (soundObject.bgSource.isPlaying)
            {
                soundObject.bgSource.Pause();
            }
        }

	}

    void OnDestroy()
    {
        pause -= pauseGame;
        resume -= resumeGame;
        GamePauseMenu.resume -= resumeGame;
    }

    void OnDisable()
    {
        if (soundObject != null)
        {
            soundObject.bgSource.Stop();
        }
    }


    void OnApplicationFocus(bool appStatus)
    {
        if (!appStatus)
        {
            pauseGame();
        }
    }
	public void pauseGame()
	{
        SoundPlayScript.Instance.playButtonPressed();
		GAME_PAUSED = true;
        doItOnce = true;
		if (pauseMenuobjects != null)
		{
			pauseMenuobjects.SetActive(true);
		}


        soundObject.bgSource.Pause();
		Time.timeScale = 0;
		
	}

	void resumeGame()
	{
		GAME_PAUSED = false;
		if (pauseMenuobjects != null)
		{
			pauseMenuobjects.SetActive(false);
		}
        // Music restarts only if it is not already playing and the static PLAY_MUSIC switch allows
        // it.
        if (!soundObject.bgSource.isPlaying && SoundPlayScript.PLAY_MUSIC)
        {
            soundObject.bgSource.Play();
        }
		Time.timeScale = 1;
	}
}
