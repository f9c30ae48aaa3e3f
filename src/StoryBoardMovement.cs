/*
 * Slides this object left at 0.5 units per second, one stage at a time. It stops at each xLimit
 * entry and moves to the next entry every timeLimit seconds while x is above -3. After the last
 * stage it queues LEVEL1 and opens the objective scene.
 */
using UnityEngine;

public class StoryBoardMovement : MonoBehaviour {

	public float timeCounter;
	public float timeLimit;
	public float[] xLimit;
	public int limitIndex;
	Vector3 tempPos;
	// Use this for initialization
	void Start () {
		timeCounter = 0;
		timeLimit = 1;
		tempPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		timeCounter += Time.deltaTime;

		if (transform.position.x > -3 && timeCounter >= timeLimit)
		{
			limitIndex++;

			if (limitIndex > (xLimit.Length - 1))
			{
				limitIndex = xLimit.Length - 1;
				LoadingObjImages.SceneToLoad = LevelScript.LEVEL1;
				Application.LoadLevel(LevelScript.OBJECTIVELEVEL);
			}
			tempPos = transform.position;
			// After the first 1-second stage, every later stage lasts 4 seconds, so at 0.5 units
			// per second each stage covers at most 2 units.
			timeLimit = 4;
			timeCounter = 0;
		}

		if ((tempPos.x - (0.5f * Time.deltaTime)) > xLimit[limitIndex])
		{

			tempPos.x -= 0.5f * Time.deltaTime;
			transform.position = tempPos;
		}
	}
}
