/*
 * Swaps three scene objects from one coroutine, showing each for three seconds, then loads the
 * menu level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangingScene : MonoBehaviour {
    public GameObject companyLogo;
    public GameObject gameSplash;
    public GameObject games9Logo;

    int count;

    // Use this for initialization
    void Start () {
        StartCoroutine(change());
    }

    IEnumerator change() {
        // Each wait suspends only this coroutine, not the frame loop.
        yield return new WaitForSeconds(3);
        companyLogo.SetActive(false);
        games9Logo.SetActive(true);
        yield return new WaitForSeconds(3);
        games9Logo.SetActive(false);
        gameSplash.SetActive(true);
        yield return new WaitForSeconds(3);
        // Runs nine seconds after Start.
        Application.LoadLevel(LevelScript.MENULEVEL);
    }
}
