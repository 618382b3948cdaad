/*
 * Reports an error by group code, error code and message text.
 */
namespace Dalvovo.Services.Errors
{
    public interface IErrorHandler
    {
        void RaiseError(int errGroup, int errCode, string exceptionMessage);
    }
}
