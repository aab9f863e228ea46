/*
 * Drags a gun body to the pivot plus the joystick's raw input, clamped to a reach that is fixed at
 * setup.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
public class AttacksPhysics : Attacks
{
    public Rigidbody2D gunRigidbody2D;
    public Transform gunRotateCenterTransform;

    private SingleJoyStickInput baseInput;
    private float maxLength;

    override public Movement Init(Character character)
    {
        baseInput = (SingleJoyStickInput)character.Input;
        // Reach is the starting gun-to-pivot distance minus MaxScreenBoundGap, e.g. 3 minus 0.5
        // gives 2.5.
        maxLength = (gunRigidbody2D.transform.position - gunRotateCenterTransform.position).magnitude - MaxScreenBoundGap;

        return base.Init(character);
    }

    void FixedUpdate()
    {
        var offset = Vector3.ClampMagnitude(baseInput.UnNormalizedInputVector, maxLength);
        // Zero input keeps the gun at its last position.
        if (offset.magnitude > 0)
        {
            var gunPosition = gunRotateCenterTransform.position + offset;
            gunRigidbody2D.MovePosition(gunPosition);
        }
    }
}
}
