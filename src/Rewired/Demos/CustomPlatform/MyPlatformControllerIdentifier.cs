/*
 * Identifies a controller by a 16-bit vendor id and a 16-bit product id.
 */
namespace Rewired.Demos.CustomPlatform {
    public struct MyPlatformControllerIdentifier {
        public ushort vendorId;
        public ushort productId;
    }
}
