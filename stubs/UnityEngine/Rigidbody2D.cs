// Stand-in for UnityEngine.Rigidbody2D (the Unity engine is not available here): no physics, a move
// is taken at once.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }
}
