/*
 * Exposes the current session's information and the mode it runs in.
 */
using UnityEngine.Events;
using UnityEngine;
using Dalvovo.Session;

namespace Dalvovo
{
    public interface ISessionManager
    {
        SessionInfo SessionInfo { get; }
        Mode Mode { get; }
    }
}
