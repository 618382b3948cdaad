namespace Dalvovo.Orchestrator.Plugins
{
    /// <summary>
    /// Loads the scenes of the selected scenery.
    /// </summary>
    public interface ISceneryLoaderPlugin : IOrchestratorPlugin
    {
    }
}
