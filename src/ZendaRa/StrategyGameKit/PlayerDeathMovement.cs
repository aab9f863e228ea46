/*
 * Death state for the player: it wants control when Blood is zero or below, then always forces
 * control to stay, and does no movement.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class PlayerDeathMovement : Movement
    {
        public override Movement Init(Character character)
        {
            // die0 or die1 is picked with equal odds when the movement is initialised, not at the
            // moment of death.
            ani = Random.Range(0, 2) == 0 ? AnimationState.die0 : AnimationState.die1;
            return base.Init(character);
        }
        public DamageInfo damageInfo;
        private bool isDeadth;
        private AnimationState ani;
        public override AnimationState AnimationState
        {
            get { return ani; }
        }

        public override bool WantsControl()
        {
            if (character.Blood <= 0)
                return true;
            return false;
        }
        public override bool ForceMaintainControl()
        {
            return true;
        }
        public override bool DoMove()
        {
            return false;
        }
        public void Dead(DamageInfo damageInfo)
        {
            // Turning the collider off first stops the dead player from taking part in further
            // contacts.
            this.GetComponent<Collider2D>().enabled = false;
            this.damageInfo = damageInfo;
        }
    }
}
