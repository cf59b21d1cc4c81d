// Stand-in for UnityEngine.GameObject (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;

        /// <summary>Templates outside the scene: the frame loop never runs them.</summary>
        public bool isPrefab;

        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (parentActive)
            {
                Engine.activate(transform, value);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.enable(c, true);
            }
            return c;
        }

        /// <summary>Calls the named method on every component of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                Engine.call(c, methodName, value);
            }
        }

        /// <summary>Finds an active object of the scene by name.</summary>
        public static GameObject Find(string name)
        {
            foreach (Transform root in Engine.sceneRoots)
            {
                GameObject found = find(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject find(Transform t, string name)
        {
            if (!t.gameObject.activeSelf)
            {
                return null;
            }
            if (t.gameObject.name == name)
            {
                return t.gameObject;
            }
            foreach (Transform child in t.children)
            {
                GameObject found = find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
