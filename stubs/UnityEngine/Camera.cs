// Stand-in for UnityEngine.Camera (the Unity engine is not available here): orthographic, no
// rendering.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get; internal set; }
        public float orthographicSize = 5f;

        public Camera() => main = this;

        private Vector3 halfView => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 0);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfView.x, c.y + (p.y / Screen.height * 2 - 1) * halfView.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / halfView.x + 1) / 2 * Screen.width, ((p.y - c.y) / halfView.y + 1) / 2 * Screen.height, p.z - c.z);
        }
    }
}
