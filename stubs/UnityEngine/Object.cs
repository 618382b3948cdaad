// Stand-in for the Unity engine (UnityEngine.Object, ScriptableObject and the attributes): only the
// members this project calls. Instantiate clones a hierarchy and re-points the references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private string _name;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Clones the whole hierarchy of a GameObject or of a component's GameObject and activates the
        /// copy, which runs Awake on it.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var clone = Clone(original);
            // The copy is activated even when the original is inactive; Unity's clone keeps the
            // original's active state.
            GameObjectOf(clone).SetActive(true);
            return clone;
        }

        /// <summary>
        /// Runs OnDestroy on the awoken behaviours of the object and its children and detaches it.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            // Runs at once here; Unity's Destroy waits until after the current Update loop.
            foreach (var child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }

            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                FramePump.live.Remove(behaviour);
                behaviour.Send("OnDestroy");
            }

            gameObject.transform.SetParent(null, false);
        }

        /// <summary>
        /// The live behaviours of type T, as Unity finds the loaded objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => FramePump.live.OfType<T>().ToArray();

        /// <summary>
        /// Copies the hierarchy, inactive; references to objects inside it point to their copies, as
        /// Unity's serialized clone does. Lists, arrays and serializable classes are copied too.
        /// </summary>
        internal static T Clone<T>(T original) where T : Object
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Copy(GameObjectOf(original), null, copies);
            foreach (var copy in copies.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
            {
                RemapFields(copy, typeof(Component), copies);
            }

            return (T)copies[original];
        }

        internal static GameObject GameObjectOf(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        private static void Copy(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            var gameObject = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copies[source] = gameObject;
            copies[source.transform] = gameObject.transform;
            gameObject.transform.SetParent(parent, false);
            gameObject.transform.localPosition = source.transform.localPosition;
            gameObject.transform.localRotation = source.transform.localRotation;
            gameObject.activeSelf = parent != null && source.activeSelf;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                // Every field is copied, private and unserialized ones too; Unity's clone copies
                // only serialized fields, and other fields start at their initial values.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = gameObject;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }

                gameObject.components.Add(copy);
                copies[component] = copy;
            }

            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, gameObject.transform, copies);
            }
        }

        private static void RemapFields(object target, Type stop, Dictionary<object, object> copies)
        {
            for (var type = target.GetType(); type != stop; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                {
                    field.SetValue(target, Remap(field.GetValue(target), copies));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value == null || value is Object || value is Delegate)
            {
                return value != null && copies.TryGetValue(value, out var copy) ? copy : value;
            }

            var type = value.GetType();
            if (value is IList list && (type.IsArray || type.IsGenericType))
            {
                var listCopy = type.IsArray
                    ? Array.CreateInstance(type.GetElementType(), list.Count)
                    : (IList)Activator.CreateInstance(type);
                for (var i = 0; i < list.Count; i++)
                {
                    if (type.IsArray) listCopy[i] = Remap(list[i], copies);
                    else listCopy.Add(Remap(list[i], copies));
                }

                return listCopy;
            }

            if (type.IsClass && type.BaseType == typeof(object) && type.Assembly != typeof(object).Assembly &&
                type.IsDefined(typeof(SerializableAttribute), false))
            {
                var serializedCopy = typeof(object).GetMethod("MemberwiseClone", Members).Invoke(value, null);
                RemapFields(serializedCopy, typeof(object), copies);
                return serializedCopy;
            }

            return value;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object; Unity's CreateInstance also calls the ScriptableObject's
        /// Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; Unity's AddComponent also adds the required component.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
