// Stand-in for NodeCanvas and ParadoxNotion: only the members this project calls. An FSMOwner runs
// its states' tasks in order from its first Update; SendEvent is recorded by the graph.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using UnityEngine;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NameAttribute : Attribute
    {
        public NameAttribute(string name)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }
}

namespace NodeCanvas.Framework
{
    public abstract class Task
    {
    }

    public interface ITaskAssignable
    {
        Task task { get; }
    }

    public abstract class ActionTask : Task
    {
        private bool _executing;
        private bool _ended;

        public Component agent { get; private set; }

        protected virtual string info => GetType().Name;

        /// <summary>
        /// Executes on the first call, updates while running; true once the action has ended.
        /// </summary>
        internal bool Tick(Component owner)
        {
            if (!_executing)
            {
                _executing = true;
                agent = owner;
                OnExecute();
            }

            if (!_ended)
            {
                OnUpdate();
            }

            return _ended;
        }

        protected void EndAction()
        {
            _ended = true;
            OnStop();
        }

        protected virtual void OnExecute()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnStop()
        {
        }
    }

    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public new T agent => base.agent as T;
    }

    /// <summary>
    /// Runs its actions together and ends when all have ended.
    /// </summary>
    public class ActionList : ActionTask
    {
        public List<ActionTask> actions = new List<ActionTask>();

        protected override void OnUpdate()
        {
            if (actions.Select(action => action.Tick(agent)).ToList().All(ended => ended))
            {
                EndAction();
            }
        }
    }

    public class BBParameter<T>
    {
        public string name;
        public T value;

        /// <summary>
        /// Here the value is only stored in the field; NodeCanvas also writes it to the blackboard
        /// variable that the parameter is linked to.
        /// </summary>
        public void SetValue(T newValue) => value = newValue;
    }

    public abstract class Node
    {
    }

    public class Graph
    {
        public List<Node> allNodes = new List<Node>();
        public readonly List<(string name, object value)> receivedEvents = new List<(string name, object value)>();
    }

    public class GraphOwner : MonoBehaviour
    {
        public Graph graph = new Graph();

        /// <summary>
        /// Nothing reacts to the event here; in NodeCanvas the running graph's nodes and
        /// transitions receive it.
        /// </summary>
        public void SendEvent<T>(string eventName, T eventValue, object sender) => graph.receivedEvents.Add((eventName, eventValue));
    }
}

namespace NodeCanvas.StateMachines
{
    public class ActionState : Node, ITaskAssignable
    {
        public ActionTask action;

        public Task task => action;
    }

    public class FSMOwner : GraphOwner
    {
        private int _state;

        private void Update()
        {
            var states = graph.allNodes.OfType<ActionState>().ToList();
            if (_state < states.Count && states[_state].action.Tick(this))
            {
                _state++;
            }
        }
    }
}
