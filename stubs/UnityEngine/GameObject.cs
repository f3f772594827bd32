// Stand-in for the Unity engine, not Unity: a GameObject, its components and its place in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        static List<GameObject> roots = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity's new GameObject gets a plain
            // Transform.
            transform = AddComponent<RectTransform>();
            roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (parent == null ? roots.Contains(this) : parent.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            component.SyncActive();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (GameObject child in children)
            {
                // Includes inactive objects, which Unity's default skips.
                found = found ?? child.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            active = value;
            SyncTree();
        }

        public static GameObject Find(string name)
        {
            // Matches the name only; Unity's Find also accepts a path with slashes.
            return ActiveObjects(roots).FirstOrDefault(obj => obj.name == name);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return ActiveObjects(roots);
        }

        static IEnumerable<GameObject> ActiveObjects(List<GameObject> list)
        {
            foreach (GameObject obj in list.ToArray())
            {
                if (obj.active)
                {
                    yield return obj;
                    foreach (GameObject child in ActiveObjects(obj.children))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the object out of its parent (or the scene's roots) and puts it under newParent;
        /// with null it leaves the scene, as a destroyed object does.
        /// </summary>
        internal void MoveTo(GameObject newParent)
        {
            (parent == null ? roots : parent.children).Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            SyncTree();
        }

        internal void Destroyed()
        {
            ForEachComponent(component => component.Destroyed());
        }

        void SyncTree()
        {
            ForEachComponent(component => component.SyncActive());
        }

        void ForEachComponent(Action<Component> action)
        {
            foreach (Component component in components.ToArray())
            {
                action(component);
            }
            foreach (GameObject child in children.ToArray())
            {
                child.ForEachComponent(action);
            }
        }
    }
}
