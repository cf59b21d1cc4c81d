// Stand-in for UnityEngine.Object (the Unity engine is not available here): names, destroy, clone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroyQueue.Add((GameObject)obj);

        /// <summary>
        /// The body is empty here, so the object gets no special treatment; Unity marks it to
        /// survive the next scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        /// <summary>Clones a GameObject's hierarchy, pointing references inside it at the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast accepts only GameObjects and throws for anything else; Unity's Instantiate
            // also clones a component, together with its GameObject.
            var source = (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = cloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    copyFields(c, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.activate(copy.transform, copy.activeSelf);
            return copy;
        }

        private static GameObject cloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.copyFrom(source.transform, parent);
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                cloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void copyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        f.SetValue(to, remap(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object remap(object value, Dictionary<object, object> map)
        {
            // Only arrays are copied, element by element. Any other reference value, such as a
            // List or a plain class instance, ends up shared between the original and the clone,
            // while Unity's serialisation copies lists and serialisable classes.
            if (value is Array array && !(value is string))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();
    }
}
