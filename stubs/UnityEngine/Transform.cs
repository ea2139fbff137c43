// Stand-in for UnityEngine.Transform: the hierarchy, and local and world placement (rotation is stored, not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Gives the local rotation even under a rotated parent, unlike Unity, where rotation is
        /// the world rotation combined through every parent.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public int childCount { get { return _children.Count; } }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Vector3.Unscale(value - _parent.position, _parent.lossyScale); }
        }

        // Setting the parent keeps the world position and scale, as in Unity.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent) return;
                var was = EngineHost.ActiveStates(gameObject);
                var worldPosition = position;
                var worldScale = lossyScale;
                Detach();
                _parent = value;
                if (value == null) EngineHost.Roots.Add(gameObject);
                else value._children.Add(this);
                position = worldPosition;
                localScale = value == null ? worldScale : Vector3.Unscale(worldScale, value.lossyScale);
                EngineHost.Refresh(gameObject, was);
            }
        }

        internal void Detach()
        {
            if (_parent == null) EngineHost.Roots.Remove(gameObject);
            else _parent._children.Remove(this);
            _parent = null;
        }

        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current._children.Find(t => t.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }
}
