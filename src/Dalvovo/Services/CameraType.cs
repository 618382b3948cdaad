/*
 * Enumerates camera roles in this namespace; MAIN is its only member.
 */
namespace Dalvovo.Services
{
    public enum CameraType
    {
        MAIN
    }
}
