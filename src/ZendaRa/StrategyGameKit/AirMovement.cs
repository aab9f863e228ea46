/*
 * Movement subclass whose initialization defers entirely to the base class. Its jump query always
 * reports false, and its jump and per-axis move hooks do nothing.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public class AirMovement : Movement
    {

        public AirMovement()
            : base()
        {
        }

        public override Movement Init(Character character)
        {
            return base.Init(character);
        }

        public virtual bool WantsJump()
        {
            return false;
        }

        public virtual void DoJump()
        {
        }

        protected void MoveInX()
        {
        }
        protected void MoveInY()
        {

        }
    }
}
