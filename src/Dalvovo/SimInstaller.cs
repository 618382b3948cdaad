using UnityEngine;
using VContainer;

namespace Dalvovo
{
    /// <summary>
    /// A scene component that adds its registrations to the scope's container. The scope injects it
    /// from the parent container first, so SessionManager is set in Install when there is a parent.
    /// </summary>
    public abstract class SimInstaller : MonoBehaviour
    {
        protected ISessionManager SessionManager { get; private set; }

        [Inject]
        private void Resolve(ISessionManager sessionManager)
        {
            SessionManager = sessionManager;
        }

        public abstract void Install(IContainerBuilder builder);
    }
}
