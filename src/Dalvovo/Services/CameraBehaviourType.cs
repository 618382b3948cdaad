/*
 * Enumerates camera behaviour kinds; DEFAULT is its only member.
 */
namespace Dalvovo.Services
{
    public enum CameraBehaviourType
    {
        DEFAULT
    }
}
