// Stand-in for the joystick asset's SingleJoystickTouchController: moves the stick's background to where a touch starts.
using UnityEngine;
using UnityEngine.UI;

/// <summary>Places the joystick under the touch; the project gives it the background image and enables it.</summary>
public class SingleJoystickTouchController : MonoBehaviour
{
    public Image singleJoystickBackgroundImage;
}
