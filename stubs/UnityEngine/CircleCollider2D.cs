// Stand-in for UnityEngine.CircleCollider2D (the Unity engine is not available here).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

        internal override bool overlaps(Vector2 point, float r)
        {
            Vector2 d = point - (Vector2)transform.position;
            return d.x * d.x + d.y * d.y <= (worldRadius + r) * (worldRadius + r);
        }

        internal override bool overlaps(Collider2D other) => other.overlaps(transform.position, worldRadius);
    }
}
