/*
 * Lets the player drag this object with the mouse, but only while MouseDrag is true. Local x is
 * held at 0, y is kept, and z follows the cursor, clamped to -0.556…1.3, so a cursor z of 2.0
 * gives 1.3.
 */
using UnityEngine;

public class TicketDragHandler : MonoBehaviour
{
    private Vector3 offset;
    private Vector3 screenPoint;
    private Vector3 pos;

    private bool inRect;
    private Vector3 target;

    public bool MouseDrag;

    void Start()
    {
        MouseDrag = false;
    }


    void OnMouseDown()
    {
        this.screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position * -33f);
        // This offset is added back while dragging, so the object keeps the point where it was
        // grabbed instead of snapping to the cursor.
        this.offset = gameObject.transform.position -
            Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
            Input.mousePosition.y, this.screenPoint.z));
    }

    void OnMouseDrag()
    {
        if (MouseDrag)
        {
            Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
            Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + this.offset;
            gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, Mathf.Clamp(cursorPosition.z, -0.556f, 1.3f));
        }
    }
}
