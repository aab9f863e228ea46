/*
 * Walks an opponent toward x = 0 each move step while it reports the enter_stage animation.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentEnterStageMovement : Movement {

        private AnimationState animation;
        public bool isStart = true;
        public float speed = 3;
        public override Movement Init(Character character)
        {
            animation = AnimationState.walk0;

            return base.Init(character);
        }
        public override AnimationState AnimationState
        {
            get { return AnimationState.enter_stage; }
        }
        public override void GainingControl()
        {
        }
        public override bool DoMove()
        {
            // Right of zero gives dir 1 and a leftward step; otherwise the step goes right, e.g. x
            // = -2 with speed 3 moves +3 × FrameTime.
            int dir = character.transform.position.x > 0 ? 1 : -1;
            character.Translate (-dir * TimeManager.FrameTime * speed, 0, false);
            return false;
        }
    }
}
