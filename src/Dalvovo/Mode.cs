/*
 * Lists the two run modes a session can report: standalone or instructor.
 */
namespace Dalvovo
{
    public enum Mode
    {
        Standalone,
        Instructor
    }
}
