/*
 * Base for orchestrator plugins. Subclasses do their work in Initialize and Dispose, then report
 * the outcome by calling Initialized, Failed or Disposed, which raise the matching events only
 * when they have subscribers.
 */
namespace Dalvovo.Orchestrator.Plugins
{
    public abstract class BaseOrchestratorPlugin : IOrchestratorPlugin
    {
        /// <summary>
        /// Uses the runtime type name, so log lines show the concrete subclass.
        /// </summary>
        protected virtual string LogTag => GetType().ToString();
        
        public event OrchestratorPluginEvent OnPluginReady;

        public event OrchestratorPluginEvent OnPluginDisposed;

        public event OrchestratorPluginErrorEvent OnPluginFailed;

        public virtual void Initialize()
        {
        }

        protected void Initialized()
        {
            OnPluginReady?.Invoke(this);
        }
        
        protected void Disposed()
        {
            OnPluginDisposed?.Invoke(this);
        }

        protected void Failed(int groupCode, int errorCode, string reason)
        {
            OnPluginFailed?.Invoke(groupCode, errorCode, reason);
        }

        public abstract void Dispose();
    }
}
