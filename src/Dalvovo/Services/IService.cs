/*
 * Base contract for every service: a name, a readiness flag, and events that announce readiness,
 * or failure with a group code, an error code and a reason.
 */
namespace Dalvovo.Services
{
    public delegate void ServiceReady(IService service);
    public delegate void ServiceInitializationFailed(IService service, int groupCode, int errorCode, string reason);

    public interface IService
    {
        string ServiceName { get; }
        bool IsServiceReady { get; }
        event ServiceReady OnServiceReady;
        event ServiceInitializationFailed OnServiceFailed;
    }
}
