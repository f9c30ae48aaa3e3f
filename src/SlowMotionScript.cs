/*
 * Provides a static instance that briefly slows the game when an enemy or the player is defeated,
 * with a different sound for each. Time scale drops from 1 to 0.25, and a coroutine restores it
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class SlowMotionScript : MonoBehaviour
{
    public static SlowMotionScript SLOW_TIME_OBJ;
    private SoundPlayScript soundObject;
    private float maxTime = 1f;
    private float minTime = 0.25f;

    private void Awake()
    {
        SLOW_TIME_OBJ = this;
        soundObject = SoundPlayScript.Instance;
    }

    public void slowTime()
    {
        soundObject.playPlayerWon();
        // Only a normal time scale is slowed, so overlapping calls neither stack nor start extra
        // restore timers.
        if (Time.timeScale == maxTime)
        {
            Time.timeScale = minTime;
            StartCoroutine(getTimeNormal());
        }

    }

    public void playerSlowTime()
    {
        soundObject.playPlayerLost();
        if (Time.timeScale == maxTime)
        {
            Time.timeScale = minTime;
            StartCoroutine(getTimeNormal());
        }

    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at a scale of 0.25 this one-second wait takes about
    /// four real seconds.
    /// </summary>
    IEnumerator getTimeNormal()
    {
        yield return new WaitForSeconds(1f);
        if (Time.timeScale < maxTime)
        {
            Time.timeScale = maxTime;
        }

    }
}
