namespace Dalvovo.Orchestrator.Plugins
{
    /// <summary>
    /// Starts the scene services; FinalizeInScene tears them down when the scene exits.
    /// </summary>
    public interface IServicesLoaderPlugin : IOrchestratorPlugin
    {
        void FinalizeInScene();
    }
}
