using System;

namespace Dalvovo
{
    /// <summary>
    /// Runs the scene's start-up plugins and tells whether all of them are done.
    /// </summary>
    public interface IOrchestrator
    {
        bool IsReady { get; }
        /// <summary>
        /// Raised once, when IsReady becomes true.
        /// </summary>
        event Action OnLoadComplete;
    }
}
