using UnityEngine;

public class DragOrthoCamera : MonoBehaviour
{
    public bool isDragable;
}
