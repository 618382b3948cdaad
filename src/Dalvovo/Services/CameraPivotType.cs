/*
 * Enumerates camera pivot kinds; DEFAULT is its only member.
 */
namespace Dalvovo.Services
{
    public enum CameraPivotType
    {
        DEFAULT
    }
}
