/*
 * Tells whether a pointer event came from a mouse or a touch.
 */
namespace Rewired.Integration.UnityUI {
     public enum PointerEventType {
         Mouse,
         Touch,
     }
 }
