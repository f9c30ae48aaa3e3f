/*
 * A collectible pickup whose parent spins every frame. When the player touches it, the parent
 * glides toward "destinationObject" and shrinks while a pickup sound plays. Half a second later it
 * sets its slot in the player's objectsToNextLevel, calls UpdateTaskBar and destroys the whole
 * object.
 */
using UnityEngine;
using System.Collections;

public class SplObjectScript : MonoBehaviour {
	public GameObject trailrenderer ;
	private float speed = 12.0f ;
	public Transform parentObj ;
	private Vector3 tempScale = new Vector3(0.1f,0.1f,0.1f) ;
	public float rotationSpeed ;
	public int playerBoolIndex ;
	public Transform destinationPos ;
	private MoveMentScript playerMovementScript ;
	private bool moveUp ;
	private SoundPlayScript soundObject ;
	void Start () {
		parentObj = transform.parent ;
		rotationSpeed = 10 ;
		playerMovementScript = GameObject.FindGameObjectWithTag("Player").GetComponent<MoveMentScript>();
		destinationPos = GameObject.Find("destinationObject").transform ;
		soundObject = SoundPlayScript.Instance ;
	}
	
	void Update () {
		// Rotates by rotationSpeed (10) degrees each frame, not each second.
		parentObj.Rotate(Vector3.up * rotationSpeed,Space.Self);
		if(moveUp) {
			// Lerping by 12 × deltaTime closes a fixed share of the remaining gap each frame,
			// about 0.2 at 60 fps, so the motion slows as it nears the target.
			parentObj.position = Vector3.Lerp(parentObj.position,destinationPos.position,speed * Time.deltaTime) ;
			parentObj.localScale = Vector3.Lerp(parentObj.localScale,tempScale,speed * Time.deltaTime) ;
		}
	}

	void OnDisable() {
		if(gameObject.activeInHierarchy)
		Destroy(gameObject) ;
	}
	
	void OnTriggerEnter(Collider obj) {
		if(obj.gameObject.CompareTag ("Player")) {
			print ("collected Id") ;
			moveUp = true ;
			trailrenderer.SetActive(true) ;
			StartCoroutine(objectCollected()) ;
			soundObject.playItemPickupSound() ;
		}
	}
	
	IEnumerator objectCollected() {
		yield return new WaitForSeconds(0.5f);
		// playerBoolIndex must be below the scene's noOfObjects.
		playerMovementScript.objectsToNextLevel[playerBoolIndex] = true ;
		playerMovementScript.UpdateTaskBar() ;
		Destroy(transform.root.gameObject) ;
	}
}
