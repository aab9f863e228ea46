/*
 * Opponent AI that defers to the base AI and adds timed removal. Decide returns the character's
 * State after base.Decide runs. Killed destroys this object's GameObject delayDeathTime seconds
 * after death, which is 3 by default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentAI : AI
    {
        public AIState aiState;

        public float delayDeathTime =3;

        public override void Init(Character character)
        {
            base.Init (character);
        }

        public override CharacterState Decide()
        {
            base.Decide ();
            return character.State;
        }

        public override void Killed(DamageInfo info)
        {
            base.Killed (info);
            StartCoroutine(DelayDelete(delayDeathTime));
        }

        public IEnumerator DelayDelete(float time)
        {
            yield return new WaitForSeconds(time);
            Destroy(gameObject);
        }
    }
}
