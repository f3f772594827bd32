// Stand-in for the Unity engine, not Unity: components, with Unity's Awake, OnEnable, Start,
// OnDisable and OnDestroy calls, and the transforms that hold the scene's tree.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        bool awake;
        bool live;
        bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public void SendMessageUpwards(string methodName)
        {
            for (Transform target = transform; target != null; target = target.parent)
            {
                foreach (Component component in target.gameObject.components.ToArray())
                {
                    component.Call(methodName);
                }
            }
        }

        internal void SyncActive()
        {
            if (live == gameObject.activeInHierarchy)
            {
                return;
            }
            live = !live;
            if (!live)
            {
                Call("OnDisable");
                return;
            }
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
            // Start runs here, right after OnEnable; Unity defers it to just before the
            // component's first frame update.
            if (!started)
            {
                started = true;
                Call("Start");
            }
        }

        internal void Destroyed()
        {
            if (awake)
            {
                Call("OnDestroy");
            }
        }

        void Call(string methodName)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GetType().GetMethod(methodName, flags, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property in this stub: setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first camera on any active object, ignoring enabled and tag, whereas Unity
        /// requires an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.ActiveObjects().Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class Transform : Component
    {
        public Transform parent => gameObject.parent?.transform;

        public int childCount => gameObject.children.Count;

        public Transform GetChild(int index)
        {
            return gameObject.children[index].transform;
        }

        public Transform Find(string name)
        {
            return gameObject.children.Find(child => child.name == name)?.transform;
        }

        public void SetParent(Transform newParent)
        {
            gameObject.MoveTo(newParent.gameObject);
        }

        public void SetAsLastSibling()
        {
            gameObject.MoveTo(gameObject.parent);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 anchoredPosition3D;
    }
}
