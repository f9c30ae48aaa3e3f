/*
 * Slides and shrinks this object toward targetPos each frame, starting toward the target's x and y
 * at the object's own depth. Holding the A key sets speed to 15 and switches to the target's full
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class PickupEffect : MonoBehaviour {
	public Transform targetPos;
	public Vector3 tarPos;
	public Vector3 tempPos;
	public Camera camera;
	public GameObject image;
	public GameObject tempObj;

	public float speed;
	public Vector3 tempScale = new Vector3(0.1f,0.1f,0.1f);

	void Start () {
		tarPos = new Vector3(targetPos.position.x, targetPos.position.y, transform.position.z);
	}
	
	void Update () {
		if(Input.GetKey(KeyCode.A)){
			speed = 15;
			tarPos = targetPos.position;
		}
		// Lerp with speed times deltaTime closes that fraction of the remaining gap each frame. At
		// speed 15 and 60 frames per second it closes a quarter per frame, so the object eases in
		// rather than arriving exactly. With speed 0 nothing moves.
		transform.position = Vector3.Lerp(transform.position, tarPos, speed * Time.deltaTime);
		transform.localScale = Vector3.Lerp(transform.localScale, tempScale, speed * Time.deltaTime);
	}
}
