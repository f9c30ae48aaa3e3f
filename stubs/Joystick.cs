/*
 * Stand-in for the engine's mobile standard asset Joystick, the touch joystick on the object
 * "Single Joystick"; written from its callers, with the one member they read, position. A touch
 * that begins inside the joystick's GUITexture area is followed, and position is its offset from
 * the area's centre scaled to [-1, 1]; lifting the touch returns position to zero.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
    public Vector2 position;
    int fingerId = -1;

    void Update()
    {
        Rect area = guiTexture.GetScreenRect();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (fingerId < 0 && touch.phase == TouchPhase.Began && area.Contains(touch.position)) fingerId = touch.fingerId;
            if (touch.fingerId != fingerId) continue;
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                fingerId = -1;
                position = Vector2.zero;
                continue;
            }
            Vector2 offset = touch.position - area.center;
            position = new Vector2(Mathf.Clamp(offset.x / (area.width / 2), -1, 1), Mathf.Clamp(offset.y / (area.height / 2), -1, 1));
        }
    }
}
