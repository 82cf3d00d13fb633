// Stand-in for Unity's Camera: an orthographic camera that maps screen points to world points.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The game is 2D: its cameras are orthographic.
        public float orthographicSize = 5f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float k = UnitsPerPixel;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) * k, cam.y + (position.y - Screen.height / 2f) * k, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float k = UnitsPerPixel;
            return new Vector3((position.x - cam.x) / k + Screen.width / 2f, (position.y - cam.y) / k + Screen.height / 2f, position.z - cam.z);
        }
    }
}
