/*
 * Opponent hit area whose Damage override does not call the base version, so hits here skip the
 * push, effect and death handling of CharacterHurtBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentHurtBox : CharacterHurtBox
    {
        public bool isIn;
        public override void Damage(DamageInfo info)
        {

        }

        public void Update()
        {
        }

        IEnumerator ReturnToOrg()
        {
            yield return new WaitForSeconds(0.2f);
        }
    }
}
