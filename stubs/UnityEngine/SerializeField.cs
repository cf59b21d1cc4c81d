// Stand-in for UnityEngine.SerializeField (the Unity engine is not available here).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }
}
