// Stand-in for Rewired's input event payload: the input service's callbacks name it, nothing reads it.
namespace Rewired
{
    public class InputEventData
    {
    }
}
