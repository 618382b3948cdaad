/*
 * Adds per-scene setup and teardown hooks to the base service contract.
 */
namespace Dalvovo.Services
{
    public interface ISceneService : IService
    {
        void InitializeInScene();
        void FinalizeInScene();
    }
}
