/*
 * On Start, resizes this object's BoxCollider2D from the parent's Image sprite: the offset is
 * fixed at 100 up, the collider is one unit thick, and it is as wide as the sprite's pixel width.
 * Update is empty, so the size is set only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopWall : MonoBehaviour
{

    private BoxCollider2D BoxColliTop;
    private GameObject father_gameObject;
    public GameObject CameraSize;

    private float cameraY, cameraX, y, x;

    // Use this for initialization
    void Start()
    {
        father_gameObject = gameObject.transform.parent.gameObject;
        Image image_m = father_gameObject.GetComponent<Image>();
        x = image_m.sprite.rect.width;
        y = image_m.sprite.rect.height;
        BoxColliTop = GetComponent<BoxCollider2D>();

        BoxColliTop.offset = new Vector2(0, 100);
        BoxColliTop.size = new Vector2(x, 1);

    }
    // Update is called once per frame
    void Update()
    {
    }
}
