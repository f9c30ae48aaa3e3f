/*
 * Forces this camera's aspect ratio to about 5:3 on Awake, whatever shape the device screen has.
 */
using UnityEngine;

/// <summary>
/// Script to manage the aspect ratio of the current phone, so that everything before visible
/// </summary>
public class AspectRatio : MonoBehaviour
{
    /// <summary>
    /// Sets the aspect ratio for the current phone.
    /// </summary>
	void Awake ()
    {
        camera.aspect = 1.666666666f;
	}
}
