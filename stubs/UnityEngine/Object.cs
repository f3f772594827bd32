// Stand-in for the Unity engine, not Unity: the base of all engine objects, with Instantiate, Destroy
// and the end of a frame, which the host calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static List<(GameObject obj, DateTime due)> doomed = new List<(GameObject obj, DateTime due)>();

        public virtual string name { get; set; }

        /// <summary>
        /// Copies the original's whole GameObject tree and points fields and click listeners that
        /// referred into it at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(original.gameObject, copies);
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (pair.Key is Component component)
                {
                    // Unity's Instantiate copies only serialized fields; this stub copies every
                    // instance field, private ones included.
                    CopyFields(component, (Component)pair.Value, copies);
                }
                else
                {
                    ((GameObject)pair.Value).active = ((GameObject)pair.Key).active;
                }
            }
            copy.name = original.gameObject.name + "(Clone)";
            copy.transform.SetParent(parent);
            return (T)copies[original];
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = false;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    copies[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (GameObject child in original.children)
            {
                Copy(child, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component original, Component copy, Dictionary<object, object> copies)
        {
            for (Type type = original.GetType(); type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    object value = field.GetValue(original);
                    if (value is UnityEvent unityEvent)
                    {
                        value = unityEvent.CopyFor(copies);
                    }
                    else if (value != null && copies.ContainsKey(value))
                    {
                        value = copies[value];
                    }
                    field.SetValue(copy, value);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Unity's Destroy also accepts a component or an asset and removes just that. Here
        /// anything that is not a GameObject fails the cast and throws, and removal waits for the
        /// host's next EndFrame call.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            doomed.Add(((GameObject)obj, DateTime.Now.AddSeconds(t)));
        }

        /// <summary>
        /// Ends a frame: removes the objects whose Destroy time has come, and calls their OnDestroy.
        /// </summary>
        public static void EndFrame()
        {
            DateTime now = DateTime.Now;
            List<(GameObject obj, DateTime due)> due = doomed.FindAll(entry => entry.due <= now);
            doomed.RemoveAll(due.Contains);
            foreach ((GameObject obj, DateTime _) in due)
            {
                obj.MoveTo(null);
                obj.Destroyed();
            }
        }
    }
}
