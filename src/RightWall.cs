/*
 * At Start, sizes this object's BoxCollider2D into a thin strip placed by the size of the parent's
 * Image sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightWall : MonoBehaviour
{
    BoxCollider2D BoxColliRight;
    GameObject father_gameObject;
    float y, x;
    // Use this for initialization
    void Start()
    {
        father_gameObject = gameObject.transform.parent.gameObject;
        Image m_Image = father_gameObject.GetComponent<Image>();
        x = m_Image.sprite.rect.width;
        y = m_Image.sprite.rect.height;
        BoxColliRight = GetComponent<BoxCollider2D>();
        // Shifts the box right by half the sprite's pixel width, one unit wide and full height; an
        // 800 by 600 sprite gives offset (400, 0) and size (1, 600).
        BoxColliRight.offset = new Vector2(x / 2f, 0f);
        BoxColliRight.size = new Vector2(1, y);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
