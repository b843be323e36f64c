// Stands in for the Unity engine: the scene's objects, added and found by whoever plays the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Component> _components = new List<Component>();

        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        internal static void Add(Component component)
        {
            _components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public override string name
        {
            get
            {
                return gameObject.name;
            }
            set
            {
                gameObject.name = value;
            }
        }

        /// <summary>
        /// Calls the method on this one component and throws when there is no such method, whereas
        /// Unity sends it to every script on the GameObject and, by default, logs an error when
        /// nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; private set; }

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            Add(component);
            return component;
        }
    }
}
