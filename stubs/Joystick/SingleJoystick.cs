// Stand-in for the joystick asset's SingleJoystick: an on-screen stick reporting how far it is pushed.
using UnityEngine;

/// <summary>An on-screen stick. Both vectors stay zero while nothing drags it.</summary>
public class SingleJoystick : MonoBehaviour
{
    Vector3 inputVector;
    Vector3 unNormalizedInput;

    /// <summary>The push direction, at most 1 long.</summary>
    public Vector3 InputVector => inputVector;

    /// <summary>The push offset as dragged.</summary>
    public Vector3 UnNormalizedInput => unNormalizedInput;
}
