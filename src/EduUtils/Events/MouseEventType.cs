/*
 * MOUSE_DOWN is a second name for DOWN, sharing value 0.
 */
namespace EduUtils.Events
{
    public enum MouseEventType
    {
        DOWN,
        MOUSE_DOWN = DOWN,
        LeftClickUp,
        CLICK,
        ENTER,
        EXIT
    }
}
