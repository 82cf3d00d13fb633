/*
 * Shapes this object's 2D box collider from the parent UI image's sprite into a strip one unit
 * wide, as tall as the sprite and centred on its left edge.
 */
using UnityEngine;

public class LeftWall : MonoBehaviour {

	BoxCollider2D BoxColliLeft;
	GameObject father_gameObject;

	float y;
	float x;
	void Start () {
		father_gameObject = gameObject.transform.parent.gameObject;
		x = father_gameObject.GetComponent<UnityEngine.UI.Image>().sprite.rect.width;
		y = father_gameObject.GetComponent<UnityEngine.UI.Image>().sprite.rect.height;
		BoxColliLeft = this.GetComponent<BoxCollider2D>();
		BoxColliLeft.offset = new Vector2(-x / 2, 0);
		BoxColliLeft.size = new Vector2(1, y);
	}


	void Update () {
	}
}
