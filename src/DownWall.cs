/*
 * Places this object's BoxCollider2D along the bottom of the parent Image's sprite, using the
 * sprite's pixel size.
 */
using UnityEngine;

public class DownWall : MonoBehaviour
{
    public GameObject CameraSize;
    BoxCollider2D BoxColliDown;
    GameObject father_gameObject;
    float cameraY;
    float cameraX;
    float y, x;
    // Use this for initialization
    void Start()
    {
        // Needs a parent whose Image has a sprite assigned.
        father_gameObject = this.gameObject.transform.parent.gameObject;
        UnityEngine.UI.Image image = father_gameObject.GetComponent<UnityEngine.UI.Image>();
        x = image.sprite.rect.width;
        y = image.sprite.rect.height;
        BoxColliDown = GetComponent<BoxCollider2D>();
        // Example: a sprite 600 tall gives an offset of -300 + 110 = -190, so the collider sits
        // 110 units above the bottom edge.
        BoxColliDown.offset = new Vector2(0f, - 0.5f * y + 110f);
        BoxColliDown.size = new Vector2(x, 1f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
