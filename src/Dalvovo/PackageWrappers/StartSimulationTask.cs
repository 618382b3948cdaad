using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using VContainer;

namespace Dalvovo.PackageWrappers
{
    /// <summary>
    /// NodeCanvas action that ends only if the orchestrator already reports ready when it executes.
    /// If not, EndAction is not called here and the action stays running.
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
        private void Resolve(IOrchestrator globalOrchestrator)
        {
            _orchestrator = globalOrchestrator;
        }

        protected override void OnExecute()
        {
            Debug.Log("StartSimulationTask OnExecute");
            if (_orchestrator.IsReady)
            {
                OrchestratorOnLoadComplete();
            }
        }
        
        private void OrchestratorOnLoadComplete()
        {
            Debug.Log("StartSimulationTask OrchestratorOnLoadComplete");
            EndAction();
        }

        protected override void OnStop()
        {
            
        }
    }
}
