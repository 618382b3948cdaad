// Stand-in for VContainer.Unity: the scope MonoBehaviour that builds its container on Awake and
// disposes it on destroy, and the IStartable entry point.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VContainer.Unity
{
    public interface IStartable
    {
        void Start();
    }

    public class LifetimeScope : MonoBehaviour, IDisposable
    {
        public List<GameObject> autoInjectGameObjects = new List<GameObject>();

        /// <summary>
        /// The scope this one falls back to, as the scene's parent reference names it.
        /// </summary>
        public LifetimeScope Parent { get; set; }

        public IObjectResolver Container { get; private set; }

        protected virtual void Awake()
        {
            var builder = new ContainerBuilder(Parent?.Container);
            Configure(builder);
            Container = builder.Build();
            foreach (var gameObject in autoInjectGameObjects)
            {
                Container.InjectGameObject(gameObject);
            }
        }

        protected virtual void Configure(IContainerBuilder builder)
        {
        }

        protected virtual void OnDestroy() => Dispose();

        public void Dispose() => Container?.Dispose();
    }
}
