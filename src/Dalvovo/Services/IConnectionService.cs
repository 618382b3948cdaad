namespace Dalvovo.Services
{
    /// <summary>
    /// Scene service that answers clients connecting to the session.
    /// </summary>
    public interface IConnectionService : ISceneService
    {
    }
}
