// Stand-in for UnityEngine.Collider2D (the Unity engine is not available here): a world shape made
// from the transform, no physics.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal bool live => enabled && gameObject.activeInHierarchy;

        public bool OverlapPoint(Vector2 point) => live && overlaps(point, 0);

        /// <summary>Whether a circle at the point with the given radius touches this shape.</summary>
        internal abstract bool overlaps(Vector2 point, float radius);

        internal abstract bool overlaps(Collider2D other);
    }
}
