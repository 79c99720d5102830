// Stand-in for the Unity engine: an object of the scene, with its transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        // A new object stands at the scene's root.
        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform();
            this.Attach(this.transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return this.active; }
        }

        public bool activeInHierarchy
        {
            get { return !this.destroyed && this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            this.active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in this.components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        // Gives the new component's null [SerializeField] lists empty ones, as Unity's serializer
        // does, then wakes it if the object is live.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(SerializeField)) && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            this.Attach(component);
            Engine.Awake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            this.components.Add(component);
        }
    }
}
