/*
 * Enumerates custom platforms; MyPlatform is its only member.
 */
namespace Rewired.Demos.CustomPlatform {
    public enum CustomPlatformType {
        MyPlatform
    }
}
