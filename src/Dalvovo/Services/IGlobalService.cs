/*
 * Adds a global initialization step to the base service contract.
 */
namespace Dalvovo.Services
{
    public interface IGlobalService : IService
    {
        void GlobalInitialization();
    }
}
