// Stand-in for VContainer: a small reflection container with only the members this project calls.
// Singletons, constructor and [Inject] method injection (base classes' private methods too),
// parameters by name, IReadOnlyList<T> of every registration of T, and fallback to the parent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VContainer.Unity;
using Object = UnityEngine.Object;

namespace VContainer
{
    public enum Lifetime
    {
        Singleton
    }

    /// <summary>
    /// Only methods can carry this attribute here. VContainer's own InjectAttribute also targets
    /// constructors, properties and fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public interface IObjectResolver : IDisposable
    {
        object Resolve(Type type);
        T Resolve<T>();
        void Inject(object instance);
        void InjectGameObject(GameObject gameObject);
        /// <summary>
        /// Clones the prefab, injects every behaviour of the copy, then activates it.
        /// </summary>
        T Instantiate<T>(T prefab) where T : Object;
    }

    public interface IContainerBuilder
    {
        RegistrationBuilder Register<T>(Lifetime lifetime);
        RegistrationBuilder RegisterComponent<T>(T component);
        RegistrationBuilder RegisterComponentInNewPrefab<T>(T prefab, Lifetime lifetime) where T : Component;
        /// <summary>
        /// Registers T as its interfaces; an IStartable is started once the container is built.
        /// </summary>
        RegistrationBuilder RegisterEntryPoint<T>(Lifetime lifetime);
        void RegisterBuildCallback(Action<IObjectResolver> callback);
    }

    public sealed class RegistrationBuilder
    {
        internal readonly Type ImplementationType;
        internal readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        internal object Instance;
        internal Component Prefab;
        private List<Type> _serviceTypes;

        internal RegistrationBuilder(Type implementationType, Type serviceType)
        {
            ImplementationType = implementationType;
            _serviceTypes = new List<Type> { serviceType };
        }

        internal bool Serves(Type type) => _serviceTypes.Contains(type);

        public RegistrationBuilder AsImplementedInterfaces()
        {
            _serviceTypes = ImplementationType.GetInterfaces().ToList();
            return this;
        }

        public RegistrationBuilder WithParameter(string name, object value)
        {
            Parameters[name] = value;
            return this;
        }
    }

    public sealed class ContainerBuilder : IContainerBuilder
    {
        private readonly Container _container;
        private readonly List<Action<IObjectResolver>> _buildCallbacks = new List<Action<IObjectResolver>>();

        public ContainerBuilder(IObjectResolver parent = null)
        {
            _container = new Container((Container)parent);
        }

        /// <summary>
        /// The lifetime argument is ignored, so every registration acts as a singleton. Only
        /// Singleton exists in this stub's Lifetime, while VContainer also offers Transient and
        /// Scoped.
        /// </summary>
        public RegistrationBuilder Register<T>(Lifetime lifetime) => Add(new RegistrationBuilder(typeof(T), typeof(T)));

        public RegistrationBuilder RegisterComponent<T>(T component) =>
            Add(new RegistrationBuilder(component.GetType(), typeof(T)) { Instance = component });

        public RegistrationBuilder RegisterComponentInNewPrefab<T>(T prefab, Lifetime lifetime) where T : Component =>
            Add(new RegistrationBuilder(prefab.GetType(), typeof(T)) { Prefab = prefab });

        public RegistrationBuilder RegisterEntryPoint<T>(Lifetime lifetime) => Register<T>(lifetime).AsImplementedInterfaces();

        public void RegisterBuildCallback(Action<IObjectResolver> callback) => _buildCallbacks.Add(callback);

        private RegistrationBuilder Add(RegistrationBuilder registration)
        {
            _container.Registrations.Add(registration);
            return registration;
        }

        public IObjectResolver Build()
        {
            foreach (var registration in _container.Registrations.Where(r => r.Instance != null))
            {
                _container.Inject(registration.Instance);
            }

            foreach (var callback in _buildCallbacks)
            {
                callback(_container);
            }

            // Start runs synchronously here, inside Build. VContainer instead dispatches
            // IStartable.Start from its player-loop entry points, near MonoBehaviour.Start.
            foreach (var registration in _container.Registrations.Where(r => r.Serves(typeof(IStartable))).ToList())
            {
                ((IStartable)_container.Get(registration)).Start();
            }

            return _container;
        }
    }

    internal sealed class Container : IObjectResolver
    {
        internal readonly List<RegistrationBuilder> Registrations = new List<RegistrationBuilder>();
        private readonly Container _parent;
        private readonly Dictionary<RegistrationBuilder, object> _singletons = new Dictionary<RegistrationBuilder, object>();
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        internal Container(Container parent)
        {
            _parent = parent;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        /// <summary>
        /// A missing registration throws InvalidOperationException in this stub, unlike VContainer,
        /// which throws VContainerException.
        /// </summary>
        public object Resolve(Type type) =>
            TryResolve(type, out var instance) ? instance : throw new InvalidOperationException($"No such registration of type: {type}");

        private bool TryResolve(Type type, out object instance)
        {
            if (type == typeof(IObjectResolver))
            {
                instance = this;
                return true;
            }

            var element = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>)
                ? type.GetGenericArguments()[0]
                : null;
            var matches = Registrations.Where(r => r.Serves(element ?? type)).ToList();
            if (matches.Count > 0)
            {
                if (element == null)
                {
                    instance = Get(matches[matches.Count - 1]);
                    return true;
                }

                var list = Array.CreateInstance(element, matches.Count);
                for (var i = 0; i < matches.Count; i++)
                {
                    list.SetValue(Get(matches[i]), i);
                }

                instance = list;
                return true;
            }

            instance = null;
            return _parent != null && _parent.TryResolve(type, out instance);
        }

        internal object Get(RegistrationBuilder registration)
        {
            if (_singletons.TryGetValue(registration, out var instance))
            {
                return instance;
            }

            if (registration.Instance != null)
            {
                return registration.Instance;
            }

            if (registration.Prefab != null)
            {
                return _singletons[registration] = Instantiate(registration.Prefab);
            }

            var constructor = registration.ImplementationType.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length).First();
            instance = _singletons[registration] = constructor.Invoke(Arguments(constructor, registration.Parameters));
            Inject(instance, registration.Parameters);
            if (instance is IDisposable disposable)
            {
                _disposables.Add(disposable);
            }

            return instance;
        }

        private object[] Arguments(MethodBase method, Dictionary<string, object> parameters) =>
            method.GetParameters()
                .Select(p => parameters != null && parameters.TryGetValue(p.Name, out var value) ? value : Resolve(p.ParameterType))
                .ToArray();

        public void Inject(object instance) => Inject(instance, null);

        private void Inject(object instance, Dictionary<string, object> parameters)
        {
            var types = new Stack<Type>();
            for (var type = instance.GetType(); type != null; type = type.BaseType)
            {
                types.Push(type);
            }

            foreach (var method in types.SelectMany(t => t.GetMethods(Object.Members)).Where(m => m.IsDefined(typeof(InjectAttribute))))
            {
                method.Invoke(instance, Arguments(method, parameters));
            }
        }

        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
            {
                Inject(behaviour);
            }
        }

        public T Instantiate<T>(T prefab) where T : Object
        {
            var clone = Object.Clone(prefab);
            var gameObject = Object.GameObjectOf(clone);
            InjectGameObject(gameObject);
            // The copy is always activated here. VContainer keeps the instance inactive when the
            // prefab itself was inactive.
            gameObject.SetActive(true);
            return clone;
        }

        public void Dispose()
        {
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
        }
    }
}
