/*
 * Takes over an opponent once its Blood is zero or below and keeps that control, playing one of
 * four random death animations. While the skeleton's animation is not idle and isCanMove is set,
 * it slides the body toward x = 0 at the speed copied from an OpponentEnterStageMovement on the
 * same object.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentDeathMovement : Movement
    {

        public DamageInfo damageInfo;
        private bool isDeadth;
        private float speed;
        public AnimationState ani;
        public bool isCanMove = true;
        public override Movement Init(Character character)
        {
            // The int overload of Random.Range excludes the upper bound, so dieIndex is 0 to 3.
            // That picks one of four consecutive enum values starting at die0.
            int dieIndex = Random.Range (0, 4);
            ani = AnimationState.die0 + dieIndex;
            OpponentEnterStageMovement opponentEnterStageMovement = base.GetComponent<OpponentEnterStageMovement>();
            // Without that component speed stays 0, so the body does not slide.
            if (opponentEnterStageMovement != null) {
                speed = base.GetComponent<OpponentEnterStageMovement>().speed;
            }
            return base.Init(character);
        }
        public override AnimationState AnimationState
        {
            get { return ani; }
        }
        public override bool WantsControl()
        {
            if (character.Blood <= 0) return true;
            return false;
        }
        public override bool ForceMaintainControl()
        {
            return true;
        }
        public override bool DoMove()
        {
            if (character.AnimationBridge.skeletonAnimation.AnimationName == "idle") {
                return false;
            }
            if (isCanMove) {
                int dir = character.transform.position.x > 0 ? 1 : -1;
                // Each step moves FrameTime times speed, e.g. 0.02 × 3 = 0.06 units.
                character.Translate (-dir * TimeManager.FrameTime * speed, 0, false);
            }
            return false;
        }

        public void Dead(DamageInfo damageInfo)
        {
            this.damageInfo = damageInfo;
        }
    }
}
