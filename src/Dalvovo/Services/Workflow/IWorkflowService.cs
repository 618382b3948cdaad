/*
 * Global service that holds the application's workflow state, whose stages are start, login, menu,
 * simulation loading, simulation, exit, results and end. SetWorkflowState changes the stage along
 * with an extra typed argument, and each stage has its own event that listeners can subscribe to.
 */
using Dalvovo.Services.Workflow;
using System;
using UnityEngine;

namespace Dalvovo.Services.Workflow
{
    public enum WorkflowState
    {
        Start,
        Login,
        Menu,
        LoadSimulation,
        Simulation,
        ExitSimulation,
        Results,
        End
    }

    public interface IWorkflowService : IGlobalService
    {
        WorkflowState CurrentState { get; }
        void SetWorkflowState<T>(WorkflowState workflowState, T type);
        event Action OnStart;
        event Action OnLogin;
        event Action OnMenu;
        event Action OnLoadSimulation;
        event Action OnSimulation;
        event Action OnExitSimulation;
        event Action OnResults;
        event Action OnEndSimulation;

    }
}
