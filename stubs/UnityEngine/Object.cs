// Stand-in for the Unity engine, which is not rebuilt here: objects, components and behaviours, with only
// the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Clones a GameObject with its components and children. Public fields are copied, and those that point at
        /// the original's own parts point at the clone's; the clone is awoken as it is active.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree((GameObject)original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object part && map.ContainsKey(part)) value = map[part];
                    field.SetValue(pair.Value, value);
                }
            }
            Engine.awaken(copy);
            return copy;
        }

        static GameObject cloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.m_activeSelf = original.m_activeSelf;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.m_components)
            {
                if (!(component is Transform)) map[component] = copy.add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.m_children) cloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)add(new Transform());
            Engine.m_objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            if (value) Engine.awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)add(new T());
        }

        internal Component add(Component component)
        {
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in m_components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        /// <summary>
        /// Calls the named method, private ones too, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in m_components.ToArray()) Engine.send(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Camera camera => gameObject.camera;
        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
    }

    /// <summary>
    /// Holds the world position and rotation; a parent only groups its children, and does not move them.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null) value.m_children.Add(this);
            }
        }

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }
}
