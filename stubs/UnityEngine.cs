// Stand-in for the Unity engine (namespace UnityEngine): a plain in-memory object model with no
// rendering, only the members that NorleLix and its host calls use. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        public static implicit operator bool(Object obj) => (object)obj != null;

        // Copies the whole hierarchy with its components' field values; references to parts of the
        // original are pointed at the copied parts. The copy wakes when it is active.
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            copy.WakeAll();
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Only the active flag and localScale are carried over, and position stays at its
            // default. Unity's Instantiate gives the copy the original's position.
            var copy = new GameObject(source.name) { m_activeSelf = source.m_activeSelf };
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.m_components.Where(x => !(x is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.m_gameObject = copy;
                copy.m_components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.m_children)
            {
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (; type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies every instance field, private ones included, unless it is marked
                    // [NonSerialized]. Unity copies only public and [SerializeField] fields, so
                    // other private fields there start fresh.
                    if (!field.IsNotSerialized)
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (!type.IsSerializable || type.IsPrimitive || type.IsEnum || value is string || value is IEnumerable)
            {
                return value;
            }
            object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            CopyFields(value, copy, type, map);
            return copy;
        }

        /// <summary>
        /// Acts at once, unlike Unity's Destroy, which waits until after the current frame's update
        /// loop. Only components that had woken get OnDestroy, and the objects still test true
        /// afterwards.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.parent = null;
            foreach (var component in gameObject.GetComponentsInChildren<Component>(true))
                component.CallDestroy();
        }

        // There is no scene loading in the stand-in, so every object already outlives a scene.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal static void CallMessage(object target, string message)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(target, null);
                    return;
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
        }

        public Transform transform => (Transform)m_components[0];
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            WakeAll();
        }

        internal void WakeAll()
        {
            if (!activeInHierarchy)
                return;
            foreach (var component in m_components.ToArray())
                component.Wake();
            foreach (var child in transform.m_children.ToArray())
                child.gameObject.WakeAll();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            if (activeInHierarchy)
                component.Wake();
            return component;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(m_components.OfType<T>());
            foreach (var child in transform.m_children)
                child.gameObject.Collect(found, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        private bool m_awake;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);

        internal void Wake()
        {
            if (m_awake)
                return;
            m_awake = true;
            CallMessage(this, "Awake");
        }

        internal void CallDestroy()
        {
            if (m_awake)
                CallMessage(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 position;

        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                m_parent?.m_children.Add(this);
            }
        }

        // Takes a path of child names such as "Visual/offset/Body".
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_children.FirstOrDefault(x => x.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            CallMessage(instance, "Awake");
            return instance;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_loaded = new Dictionary<string, Shader>();

        internal Shader(string name)
        {
            this.name = name;
        }

        // Only the shaders that the game has loaded are found.
        public static Shader Find(string name) => s_loaded.TryGetValue(name, out var shader) ? shader : null;

        // The host's part: the game loads one of its shaders.
        public static Shader Load(string name)
        {
            if (!s_loaded.ContainsKey(name))
                s_loaded[name] = new Shader(name);
            return s_loaded[name];
        }
    }

    public class Material : Object
    {
        public Shader shader;
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_colors = new Dictionary<string, Color>(source.m_colors);
        }

        public void SetFloat(string property, float value) => m_floats[property] = value;
        public float GetFloat(string property) => m_floats.TryGetValue(property, out var value) ? value : 0f;
        public void SetColor(string property, Color value) => m_colors[property] = value;
        public Color GetColor(string property) => m_colors.TryGetValue(property, out var value) ? value : default;
    }

    public class Renderer : Component
    {
        private Material[] m_materials = new Material[0];

        public Material[] sharedMaterials
        {
            get => (Material[])m_materials.Clone();
            set => m_materials = (Material[])value.Clone();
        }

        /// <summary>
        /// materials and material hand back the shared materials themselves. Unity instead makes a
        /// copy for this renderer on first access, so a change made through them here reaches every
        /// renderer that shares the material.
        /// </summary>
        public Material[] materials
        {
            get => sharedMaterials;
            set => sharedMaterials = value;
        }

        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set
            {
                if (m_materials.Length == 0)
                    m_materials = new Material[1];
                m_materials[0] = value;
            }
        }

        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    // Reads the stand-in's plain bundle format: one material a line, "asset path = shader name";
    // lines starting with # are comments. A material carries its asset path as its name.
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var parts = line.Split('=');
                    if (line.StartsWith("#") || parts.Length != 2)
                        continue;
                    string path = parts[0].Trim();
                    bundle.m_assets[path] = new Material(new Shader(parts[1].Trim())) { name = path };
                }
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object => m_assets.TryGetValue(name, out var asset) ? asset as T : null;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => s_random.Next(minInclusive, maxExclusive);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
