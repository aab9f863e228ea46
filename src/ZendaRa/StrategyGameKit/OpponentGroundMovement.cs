/*
 * Idle state for opponents: it asks for control once isStart is set and Blood is zero or more,
 * always returns false from LosingControl, and advances the character's attack delay timer by
 * frame time on each move step.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentGroundMovement : GroundMovement
    {
        public bool isStart;
        public override Movement Init(Character character)
        {
            return base.Init(character);
        }

        public override void GainingControl()
        {
        }

        public override bool LosingControl()
        {
            return false;
        }

        public override AnimationState AnimationState
        {
            get { return AnimationState.idle; }
        }
        public override bool WantsControl()
        {
            return isStart && character.Blood >= 0;
        }
        public override bool DoMove()
        {
            character.delayAttackTimer += Time.deltaTime;

            return false;
        }
    }
}
