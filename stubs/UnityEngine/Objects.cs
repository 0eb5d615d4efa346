// Engine stand-in: the engine's objects, components and the behaviours that scripts derive from.
// Only the members that src/ calls, plus what the host uses to build scenes.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        // A missing or destroyed object reads as false, and as equal to null.
        public static implicit operator bool(Object _obj)
        {
            return !ReferenceEquals(_obj, null) && !_obj.m_Destroyed;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            return ReferenceEquals(_a, _b) || (!_a && !_b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            return ReferenceEquals(this, _other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.ActiveObjects().SelectMany(o => o.m_Components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Copies a prefab or scene object into the scene with its children and components; public
        /// fields are copied, and a reference inside the original points at the copy's counterpart.
        /// </summary>
        public static Object Instantiate(GameObject _original, Vector3 _position, Quaternion _rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = _original.CopyTree(null, copies);

            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component)
                {
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && copies.ContainsKey(o) ? copies[o] : value);
                    }
                }
            }

            copy.transform.position = _position;
            // Identity is the only rotation the scripts pass.
            copy.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            Host.s_Roots.Add(copy);
            return copy;
        }

        /// <summary>
        /// Removes the component at the end of the frame; Destroy(null) does nothing. The scripts
        /// destroy components only.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            if (_obj)
            {
                Host.s_Destroyed.Add((Component)_obj);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        private bool m_ActiveSelf = true;

        public int layer;

        /// <summary>
        /// A new object is placed in the scene being built.
        /// </summary>
        public GameObject(string _name) : this(_name, true)
        {
        }

        internal GameObject(string _name, bool _inScene)
        {
            name = _name;
            transform = AddComponent<Transform>();

            if (_inScene)
            {
                Host.s_Roots.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value)
        {
            m_ActiveSelf = _value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>() where T : Component
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The first active scene object with this name, or null.
        /// </summary>
        public static GameObject Find(string _name)
        {
            return Host.ActiveObjects().FirstOrDefault(o => o.name == _name);
        }

        private Component Attach(Component _component)
        {
            _component.gameObject = this;
            m_Components.Add(_component);
            return _component;
        }

        internal GameObject CopyTree(Transform _parent, Dictionary<Object, Object> _copies)
        {
            GameObject copy = new GameObject(name, false);
            copy.layer = layer;
            copy.m_ActiveSelf = m_ActiveSelf;
            copy.transform.m_Parent = _parent;
            _copies[this] = copy;

            foreach (Component component in m_Components)
            {
                _copies[component] = component is Transform ? copy.transform : copy.Attach((Component)System.Activator.CreateInstance(component.GetType()));
            }

            foreach (Transform child in transform.m_Children)
            {
                copy.transform.m_Children.Add(child.gameObject.CopyTree(copy.transform, _copies).transform);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Scripts derive from this; the host calls their Start once and then Update every frame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        internal void Call(string _method)
        {
            MethodInfo method = GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>
    /// A child follows its parent's position and y rotation, and nothing else.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        /// <summary>
        /// Set by the host to another object; it keeps the local position, so a child is placed
        /// after it is parented.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent)
                {
                    m_Parent.m_Children.Remove(this);
                }
                Host.s_Roots.Remove(gameObject);

                m_Parent = value;
                m_Parent.m_Children.Add(this);
            }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0.0f, Yaw(), 0.0f); }
        }

        public Vector3 position
        {
            get { return m_Parent ? m_Parent.position + Turn(localPosition, m_Parent.Yaw()) : localPosition; }
            set { localPosition = m_Parent ? Turn(value - m_Parent.position, -m_Parent.Yaw()) : value; }
        }

        private float Yaw()
        {
            return localEulerAngles.y + (m_Parent ? m_Parent.Yaw() : 0.0f);
        }

        // Turns about the y axis as the engine does: a yaw of 90 takes +z to +x.
        private static Vector3 Turn(Vector3 _v, float _degrees)
        {
            float cos = (float)System.Math.Cos(_degrees * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(_degrees * System.Math.PI / 180.0);
            return new Vector3(_v.x * cos + _v.z * sin, _v.y, _v.z * cos - _v.x * sin);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }
}
