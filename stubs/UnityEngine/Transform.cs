// Stand-in for the Unity engine: Transform, an object's place in the hierarchy and in space (rotation does not turn positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of an object, and its parent and children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform _parent;

        [NonSerialized]
        internal List<Transform> _children = new List<Transform>();

        /// <summary>
        /// Position in the parent's space.
        /// </summary>
        public virtual Vector3 localPosition { get; set; }

        /// <summary>
        /// World position: the parent's position plus its scale times the local position.
        /// </summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }

                Vector3 offset = value - _parent.position;
                Vector3 scale = _parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>
        /// Rotation relative to the parent.
        /// </summary>
        public Quaternion localRotation { get; set; }

        /// <summary>
        /// World rotation as Euler angles in degrees (the parent's angles plus the local ones).
        /// </summary>
        public Vector3 eulerAngles
        {
            get => new Quaternion(Euler).eulerAngles;
            set => localRotation = new Quaternion(_parent == null ? value : value - _parent.Euler);
        }

        private Vector3 Euler => _parent == null ? localRotation._euler : _parent.Euler + localRotation._euler;

        /// <summary>
        /// The world direction of the local z axis.
        /// </summary>
        public Vector3 forward
        {
            get
            {
                Vector3 e = eulerAngles * (float)(Math.PI / 180);
                return new Vector3((float)(Math.Sin(e.y) * Math.Cos(e.x)), (float)-Math.Sin(e.x), (float)(Math.Cos(e.y) * Math.Cos(e.x)));
            }
        }

        /// <summary>
        /// Scale relative to the parent.
        /// </summary>
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// World scale.
        /// </summary>
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        /// <summary>
        /// The parent, or null; setting it keeps the local values.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        /// <summary>
        /// The topmost parent, or this Transform.
        /// </summary>
        public Transform root => _parent == null ? this : _parent.root;

        /// <summary>
        /// Number of children.
        /// </summary>
        public int childCount => _children.Count;

        /// <summary>
        /// Sets the parent, keeping the local values.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Attach(parent);
            Engine.Refresh(_gameObject);
        }

        internal void Attach(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        /// <summary>
        /// The child at <paramref name="index"/>.
        /// </summary>
        public Transform GetChild(int index) => _children[index];

        /// <summary>
        /// The descendant at the '/'-separated path of child names, or null.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string name in path.Split('/'))
            {
                t = t?._children.Find(c => c.name == name);
            }

            return t;
        }

        /// <summary>
        /// Moves this Transform to the end of its parent's children.
        /// </summary>
        public void SetAsLastSibling()
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Add(this);
            }
        }

        /// <summary>
        /// Enumerates the children.
        /// </summary>
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
    }
}
