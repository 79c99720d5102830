// Stand-in for the Unity engine: position, rotation and the parent/child tree. A child keeps its
// offset from its parent's position; rotation is the object's own.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        private Transform parentTransform;

        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
            set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
        }

        public Vector3 forward
        {
            get { return this.rotation * Vector3.forward; }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 worldPosition = this.position;
                if (this.parentTransform == null)
                {
                    Engine.roots.Remove(this.gameObject);
                }
                else
                {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (value == null)
                {
                    Engine.roots.Add(this.gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
                this.position = worldPosition;
            }
        }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here, while Unity throws a
            // UnityException.
            return this.children[index];
        }
    }
}
