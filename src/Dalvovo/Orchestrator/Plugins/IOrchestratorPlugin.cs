/*
 * Declares the plugin contract: Initialize and Dispose drive a plugin's lifecycle, while events
 * report readiness, disposal, or failure with a group code, an error code and a reason.
 */
namespace Dalvovo.Orchestrator.Plugins
{
    public delegate void OrchestratorPluginEvent(IOrchestratorPlugin plugin);
    public delegate void OrchestratorPluginErrorEvent(int groupCode, int errorCode, string reason);
    public delegate void SceneryLoaded(string scenery);
    public interface IOrchestratorPlugin
    {
        event OrchestratorPluginEvent OnPluginReady;
        event OrchestratorPluginEvent OnPluginDisposed;
        event OrchestratorPluginErrorEvent OnPluginFailed;
        void Initialize();
        void Dispose();
    }
}
