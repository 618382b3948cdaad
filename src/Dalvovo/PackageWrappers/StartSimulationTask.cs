using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using VContainer;

namespace Dalvovo.PackageWrappers
{
    /// <summary>
    /// NodeCanvas action that ends once the orchestrator reports ready: at once if it already does
    /// when the action executes, else on the orchestrator's OnLoadComplete.
    /// </summary>
    [Name("Start Simulation")]
    [Category("Dalvovo/Flow")]
    [Description("Set the monobehaviour's enabled state.")]
    public class StartSimulationTask: ActionTask
    {
        private IOrchestrator _orchestrator;

        /// <summary>
        /// VContainer calls this private method to inject the orchestrator, so the field is null
        /// until injection has run.
        /// </summary>
        [Inject]
        private void Resolve(IOrchestrator orchestrator)
        {
            _orchestrator = orchestrator;
        }

        protected override void OnExecute()
        {
            Debug.Log("StartSimulationTask OnExecute");
            if (_orchestrator.IsReady)
            {
                OrchestratorOnLoadComplete();
            }
            else
            {
                _orchestrator.OnLoadComplete += OrchestratorOnLoadComplete;
            }
        }
        
        private void OrchestratorOnLoadComplete()
        {
            Debug.Log("StartSimulationTask OrchestratorOnLoadComplete");
            EndAction();
        }

        protected override void OnStop()
        {
            _orchestrator.OnLoadComplete -= OrchestratorOnLoadComplete;
        }
    }
}
