// Stand-in for the joystick asset's SingleJoystick: an on-screen stick that follows a drag and reports how far it is pushed.
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>An on-screen stick. Both vectors stay zero while nothing drags it, and return to zero on release.</summary>
public class SingleJoystick : MonoBehaviour
{
    Vector3 inputVector;
    Vector3 unNormalizedInput;

    /// <summary>The push direction, at most 1 long.</summary>
    public Vector3 InputVector => inputVector;

    /// <summary>The push offset as dragged: the pointer's offset from the stick's centre, 1 at the rim.</summary>
    public Vector3 UnNormalizedInput => unNormalizedInput;

    /// <summary>Measured on the stick's own rectangle.</summary>
    public void OnDrag(PointerEventData ped)
    {
        RectTransform rect = (RectTransform)transform;
        Rect r = rect.rect;
        Vector3 local = rect.InverseTransformPoint(new Vector3(ped.position.x, ped.position.y, 0f));
        unNormalizedInput = new Vector3((local.x - r.x - r.width / 2f) / (r.width / 2f), (local.y - r.y - r.height / 2f) / (r.height / 2f), 0f);
        inputVector = unNormalizedInput.magnitude > 1f ? unNormalizedInput.normalized : unNormalizedInput;
    }

    public void OnPointerUp(PointerEventData ped)
    {
        inputVector = unNormalizedInput = Vector3.zero;
    }
}
