/*
 * Global service that shows pop-ups described by an IPopUpData value.
 */
namespace Dalvovo.Services.GUI
{
    public interface IGUIService : IGlobalService
    {
        void ShowPopUp(IPopUpData data);
    }
}
