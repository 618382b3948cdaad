/*
 * Injects VContainer dependencies into the action tasks of every FSMOwner graph on this
 * GameObject. The resolver arrives through the injected Resolve method and must be set before
 * Start walks each node's assigned task. Action lists are unpacked so their actions are injected
 * one by one.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using VContainer;

[RequireComponent(typeof(FSMOwner))]
public class FSMDependencyInjector : MonoBehaviour
{
    private IObjectResolver _resolver;

    [Inject]
    public void Resolve(IObjectResolver resolver)
    {
        _resolver = resolver;
    }

    private void Start()
    {
        var owners = GetComponents<FSMOwner>();

        foreach (var owner in owners)
        {
            foreach (var node in owner.graph.allNodes)
            {
                if(node is ITaskAssignable assignable)
                {
                    if(assignable.task is ActionList actionList)
                    {
                        // Each action inside the list is injected, but the list object itself is
                        // not.
                        foreach (ActionTask task in actionList.actions)
                        {
                            _resolver.Inject(task);
                        }
                    }
                    else if(assignable.task != null)
                    {
                        _resolver.Inject(assignable.task);
                    }
                }
            }
        }
    }
}
