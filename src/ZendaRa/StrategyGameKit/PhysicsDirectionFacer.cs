/*
 * Flips a character's body and its 2D hinge-joint limits when the character changes facing. Awake
 * caches the local scale and position and subscribes SwitchDirection to the character's
 * SwitchFaceDireciton event. SwitchDirection sets the x scale from LastFacedDirection and calls
 * RevertJoint, so each listed joint's angle range matches the mirrored pose.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class RevertJointObject
    {
        /// <summary>
        /// Authored limits for one joint. RevertJoint uses them as they are for one facing and
        /// mirrored for the other.
        /// </summary>
        public HingeJoint2D joint;
        public float lowerAngle;
        public float upperAngle;
    }

    public class PhysicsDirectionFacer : MonoBehaviour
    {
        protected Character character;

        protected Vector3 cachedScale;

        protected Vector3 cachedOffset;

        public List<RevertJointObject> revertJointObjectList;

        private void Awake()
        {
            character = GetComponent<Character>();
            if(character == null)
            {
                character = GetComponentInParent<Character>();
            }
            if (character != null)
            {
                character.SwitchFaceDireciton += SwitchDirection;
            }
            if (character == null)
            {
                Debug.LogError("UnitySpriteDirectionFacer can't find the animatable reference");
            }
            // Scale is cached once, so any later change to it is overwritten at the next direction
            // switch.
            cachedScale = transform.localScale;
            cachedOffset = transform.localPosition;
        }

        protected void SwitchDirection(object sender, System.EventArgs args)
        {
            if (enabled)
            {

                // Facing 1 keeps the cached x scale with mirrored limits, and facing -1 negates x
                // and uses the stored limits. Any other value changes nothing, and a disabled
                // component skips the switch.
                if (character.LastFacedDirection == 1)
                {
                    transform.localScale = new Vector3(1 * cachedScale.x, cachedScale.y, cachedScale.z);
                    RevertJoint(-1);
                }
                else if (character.LastFacedDirection == -1)
                {
                    transform.localScale = new Vector3(-1 * cachedScale.x, cachedScale.y, cachedScale.z);
                    RevertJoint(1);
                }
            }
        }

        private void RevertJoint(int direction)
        {
            foreach (RevertJointObject obj in revertJointObjectList)
            {
                JointAngleLimits2D limits = new JointAngleLimits2D();
                if (direction == 1)
                {
                    limits.min = obj.lowerAngle;
                    limits.max = obj.upperAngle;
                }
                else
                {
                    // Mirroring negates and swaps the bounds so that min stays below max. For
                    // example, lower -30 and upper 45 become min -45 and max 30.
                    limits.min = -obj.upperAngle;
                    limits.max = -obj.lowerAngle;
                }
                // JointAngleLimits2D is a struct, so it has to be assigned back to the joint to
                // take effect.
                obj.joint.limits = limits;
            }
        }
    }
}
