/*
 * Service with no setup. GlobalInitialization marks it ready and raises the ready event
 * synchronously, so listeners must subscribe before that call.
 */
namespace Dalvovo.Services
{
    public class AssetsService : IAssetsService
    {
        public string ServiceName => GetType().ToString();

        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        public void GlobalInitialization()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }
    }
}
