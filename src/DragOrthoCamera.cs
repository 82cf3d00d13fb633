/*
 * Lets the player look around the room with an orthographic camera. While isDragable, a press
 * that moves farther than dragThreshold pixels pans the camera with the finger, and a press and
 * release without a drag hands the collider under the finger to GameManager.check_hit.
 */
using UnityEngine;

public class DragOrthoCamera : MonoBehaviour
{
    public bool isDragable;
    public float dragThreshold = 10f;

    Camera cam;
    Vector3 pressPosition;
    Vector3 lastWorldPosition;
    bool isPressed;
    bool isDragging;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if (!isDragable)
        {
            isPressed = false;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            isPressed = true;
            isDragging = false;
            pressPosition = Input.mousePosition;
            lastWorldPosition = cam.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (isPressed && Input.GetMouseButton(0))
        {
            if (Vector3.Distance(Input.mousePosition, pressPosition) > dragThreshold)
            {
                isDragging = true;
            }
            if (isDragging)
            {
                transform.position += lastWorldPosition - cam.ScreenToWorldPoint(Input.mousePosition);
                lastWorldPosition = cam.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else if (isPressed && Input.GetMouseButtonUp(0))
        {
            isPressed = false;
            if (!isDragging)
            {
                tap(Input.mousePosition);
            }
        }
    }

    void tap(Vector3 screenPosition)
    {
        Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(screenPosition));
        if (hit != null)
        {
            GameObject.Find("GM_start").GetComponent<GameManager>().check_hit(hit.gameObject);
        }
    }
}
