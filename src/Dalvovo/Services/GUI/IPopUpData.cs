namespace Dalvovo.Services.GUI
{
    /// <summary>
    /// Content of a popup shown by IGUIService.
    /// </summary>
    public interface IPopUpData
    {
    }
}
