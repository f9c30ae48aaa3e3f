/*
 * Follows the Player-tagged object from a fixed offset and moves the camera upward when something
 * blocks its view. Start chooses the offset and rotation by scene name, turns on the joystick and
 * buttons and hides the skip canvas. Each FixedUpdate builds five candidate points, from the
 * offset point up to a point straight above the player, takes the first whose ray reaches the
 * player unblocked, and eases position and rotation toward it. relCameraPosMag, the length of the
 * offset, is both the height of the top candidate and the length of the test ray.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
    Vector3 relativePos;
    public float relCameraPosMag;
    Vector3 newPos;
    public Transform targetObj;
    public float smooth = 0.1f;

    public float deltaX, deltaY, deltaZ;
    public bool followBehind;
    public Quaternion camRotation;
    Vector3 startingPos;
    public Renderer playerRenderer;

    public GameObject destinationImageObject;

    public GameObject joystick,buttons;
    public GameObject canvas;

    void Awake() 
    {
        // Needs an object tagged Player in the scene, or reading .transform fails.
        targetObj = GameObject.FindGameObjectWithTag("Player").transform;
        canvas = GameObject.Find("SkipButtonCanvas");
        if (joystick != null)
        {
            // The joystick stays off from Awake until the end of Start, so input begins only once
            // the camera offset is set.
            joystick.GetComponent<Joystick>().enabled = false;
        } 

    }


    // Use this for initialization
    void Start()
    {
        GetComponent<Animator>().enabled = false;
        destinationImageObject.SetActive(false) ;
        if (Application.loadedLevelName == LevelScript.LEVEL4)
        {
            camRotation = Quaternion.Euler(new Vector3(25, 90, 0));
            deltaX = 4;
            deltaY = 2;
            deltaZ = -0.5f;
            transform.rotation = camRotation;

        }
        else
        {
            camRotation = Quaternion.Euler(new Vector3(25, 180, 0));
            deltaX = 1f; //1
            deltaY = 2f;
            deltaZ = 4f; // 4
            transform.rotation = camRotation;
        }
        // With the default offset (1, 2, 4), startingPos is target + (-1, 2, 4) and the magnitude
        // below is √21 ≈ 4.58; in Scene_Env_004, (-4, 2, -0.5) gives √20.25 = 4.5.
        startingPos = new Vector3(targetObj.position.x - deltaX, targetObj.position.y + deltaY, targetObj.position.z + deltaZ);
        relativePos = this.transform.position;
        relCameraPosMag = (targetObj.position - startingPos).magnitude;
        buttons.SetActive(true);
        canvas.SetActive(false);
        if (joystick != null)
        {
            joystick.SetActive(true);
            joystick.GetComponent<Joystick>().enabled = true;
        } 
    }

    void FixedUpdate()
    {
        try
        {

            Vector3 origPos = new Vector3(targetObj.position.x - deltaX, targetObj.position.y + deltaY, targetObj.position.z + deltaZ);
            Vector3 testPos = targetObj.position + (Vector3.up * relCameraPosMag);
            Vector3[] checkPoints = new Vector3[5];

            checkPoints[0] = origPos;
            checkPoints[1] = Vector3.Lerp(origPos, testPos, 0.25f);
            checkPoints[2] = Vector3.Lerp(origPos, testPos, 0.5f);
            checkPoints[3] = Vector3.Lerp(origPos, testPos, 0.75f);
            checkPoints[4] = testPos;
            // If no candidate is clear, newPos keeps the point chosen on an earlier step
            // (Vector3.zero before any), and the camera keeps easing toward it.
            for (int i = 0; i < checkPoints.Length; i++)
            {
                if (viewingPosCheck(checkPoints[i]))
                {
                    newPos = checkPoints[i];
                    break;
                }
            }
            // Time.deltaTime inside FixedUpdate is the fixed step, so with smooth 0.1 and a 0.02 s
            // step, each step covers 0.2% of the remaining distance.
            transform.position = Vector3.Lerp(transform.position, newPos, smooth * Time.deltaTime);
            smoothLookAt();
        }
        catch (UnityException uEx)
        { 

        }

    }

    bool viewingPosCheck(Vector3 checkPoint)
    {
        Debug.DrawRay(checkPoint, targetObj.position - checkPoint);
        RaycastHit hit;
        // The ray points from the candidate toward the player and is capped at relCameraPosMag. A
        // hit on anything whose root is not tagged Player blocks the candidate, and no hit at all
        // counts as clear.
        if (Physics.Raycast(checkPoint, targetObj.position - checkPoint, out hit, relCameraPosMag))
        {


            if (hit.transform.root.tag!="Player")
                return false;

        }
        return true;

    }

    void smoothLookAt()
    {
        Vector3 relPlayerPosition = targetObj.position - transform.position;
        Quaternion lookAtRotation = Quaternion.LookRotation(relPlayerPosition, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, lookAtRotation, smooth * Time.deltaTime);
    }
}
