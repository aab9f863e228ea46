// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData: where a pointer is and where it was pressed.
namespace UnityEngine.EventSystems
{
    /// <summary>Data of a UI event, tied to its event system.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>A pointer's screen position, where it was pressed, and its movement since the last frame.</summary>
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public bool IsPointerMoving() => delta.x * delta.x + delta.y * delta.y > 0f;
    }
}
