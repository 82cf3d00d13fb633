/*
 * Makes this object follow the mouse horizontally through its Rigidbody2D, keeping its starting
 * height and staying inside the screen width.
 */
using UnityEngine;

public class suimuiGame2 : MonoBehaviour
{
    public GameObject effect;
    private Vector3 rawPosition;
    private Vector3 hatPosition;
    private float maxWidth;

    // Use this for initialization
    void Start()
    {

        Vector3 upperCorner = new Vector3(Screen.width, 0, 0);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        float objectWidth = GetComponent<Renderer>().bounds.extents.x;
        hatPosition = transform.position;
        // Right screen edge in world x minus half the object's width. An edge of 5 and a
        // half-width of 0.5 give 4.5, and the clamp below then uses ±4.5 around world x 0.
        maxWidth = targetWidth.x - objectWidth;
    }

    void FixedUpdate()
    {
        rawPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        hatPosition = new Vector3(rawPosition.x, hatPosition.y, 0.0f);

        hatPosition.x = Mathf.Clamp(hatPosition.x, -maxWidth, maxWidth);

        GetComponent<Rigidbody2D>().MovePosition(hatPosition);
    }
}
