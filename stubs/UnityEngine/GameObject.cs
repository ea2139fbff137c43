// Stand-in for UnityEngine.GameObject: a named, tagged node of the stand-in world holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _asset;

        /// <summary>
        /// A plain field that keeps any string, whereas Unity throws when a tag is set that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            transform.name = name;
            _components.Add(transform);
            if (inScene) EngineHost.Roots.Add(this);
        }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf) return false;
                return transform._parent == null ? !_asset : transform._parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var was = EngineHost.ActiveStates(this);
            _activeSelf = value;
            EngineHost.Refresh(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            c.name = name;
            _components.Add(c);
            if (activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// Components are called whether or not the object is active, unlike Unity, which sends no
        /// message to an inactive object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            int received = 0;
            foreach (var c in _components.ToArray())
            {
                if (c is MonoBehaviour && EngineHost.Send(c, methodName, value)) received++;
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // This object and all below it, parents before children.
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (var child in list[i].transform._children) list.Add(child.gameObject);
            }
            return list;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
