// Stand-in for UnityEngine.Component (the Unity engine is not available here).
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>The components of the type on this object and below it, inactive ones too where asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            var found = new System.Collections.Generic.List<T>();
            collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void collect<T>(Transform t, bool includeInactive, System.Collections.Generic.List<T> found) where T : class
        {
            if (includeInactive || t.gameObject.activeSelf)
            {
                found.AddRange(System.Linq.Enumerable.OfType<T>(t.gameObject.components));
                t.children.ForEach(c => collect(c, includeInactive, found));
            }
        }

        public bool CompareTag(string value) => gameObject.tag == value;
    }
}
