// Stand-in for UnityEngine.Object and ScriptableObject: names, cloning, destruction and lookups in the stand-in world.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;

        public string name;
        internal bool _destroyed;
        internal readonly int _id = ++_nextId;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original)
        {
            var source = original as GameObject;
            // Only a GameObject can be cloned here; passing a component throws. Unity clones that
            // component's whole object and returns the copied component.
            if (!Alive(source)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            EngineHost.Roots.Add(clone);
            EngineHost.Refresh(clone, clone.Tree().ConvertAll(g => false));
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy._activeSelf = source._activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source._components)
            {
                if (component is Transform) continue;
                var c = (Component)Activator.CreateInstance(component.GetType(), true);
                c.gameObject = copy;
                c.name = copy.name;
                copy._components.Add(c);
                map[component] = c;
            }
            foreach (Transform child in source.transform)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform._parent = copy.transform;
                copy.transform._children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies the serialized (public, not [NonSerialized]) fields, pointing references into the original's hierarchy at their copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                // Only public fields are copied, and lists and other objects are shared with the
                // original. Unity also copies private [SerializeField] fields and deep-copies
                // serializable values.
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly) continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
            var behaviour = from as Behaviour;
            if (behaviour != null) ((Behaviour)to)._enabled = behaviour._enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object && map.TryGetValue((Object)value, out copy)) return copy;
            var array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
                return result;
            }
            return value;
        }

        /// <summary>
        /// The object is destroyed at once, whereas Unity's Destroy takes effect at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                var was = EngineHost.ActiveStates(go);
                var tree = go.Tree();
                for (int i = 0; i < tree.Count; i++)
                {
                    foreach (var c in tree[i]._components.ToArray()) Retire(c, was[i]);
                    tree[i]._destroyed = true;
                }
                go.transform.Detach();
            }
            else if (component != null && !(component is Transform))
            {
                Retire(component, component.gameObject.activeInHierarchy);
                component.gameObject._components.Remove(component);
            }
            obj._destroyed = true;
        }

        static void Retire(Component c, bool wasActive)
        {
            var behaviour = c as Behaviour;
            if (wasActive && behaviour != null && behaviour._enabled) EngineHost.Send(c, "OnDisable");
            if (c._awake) EngineHost.Send(c, "OnDestroy");
            c._destroyed = true;
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        /// <summary>
        /// Does nothing here, where Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in EngineHost.SceneComponents())
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No Awake or OnEnable is sent to the new asset, whereas Unity sends both when it
            // creates a ScriptableObject.
            var asset = Activator.CreateInstance<T>();
            asset.name = typeof(T).Name;
            return asset;
        }
    }
}
