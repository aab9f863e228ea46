/*
 * Player hit area that ignores hits once Blood is zero or less; otherwise it records a knife kill
 * and passes the hit on with 1000 and a normal dead type.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
	public class PlayerHurtBox : CharacterHurtBox
	{
		public bool isIn;
		public override void Damage(DamageInfo info)
		{
	        if (character.Blood <= 0) {
	            return;
	        }

	        CustomData.Instance.dataUnion.deadType = DeadType.KnifeKill;

	        character.Damage(info,1000, ZendaRa.StrategyGameKit.Character.DeadType.Normal);
		}
	}
}
