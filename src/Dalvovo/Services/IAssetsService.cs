namespace Dalvovo.Services
{
    /// <summary>
    /// Global service behind the asset source.
    /// </summary>
    public interface IAssetsService : IGlobalService
    {
    }
}
