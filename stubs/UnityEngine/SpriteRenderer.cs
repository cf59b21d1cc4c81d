// Stand-in for UnityEngine.SpriteRenderer (the Unity engine is not available here): colour only,
// nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
