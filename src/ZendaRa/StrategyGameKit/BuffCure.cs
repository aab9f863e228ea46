/*
 * Heal-over-time buff. Each tick adds buffData.value to Blood, clamped between 0 and MaxBlood, and
 * dead characters are skipped.
 */
namespace ZendaRa.StrategyGameKit
{
    using UnityEngine;
    /// <summary>
    /// 回血的buff
    /// </summary>
    public class BuffCure : Buff
    {
        protected override void DoBuff()
        {
            if (character.State != CharacterState.Dead)
            {
                character.Blood = Mathf.Clamp(character.Blood + buffData.value, 0, character.CharacterData.MaxBlood);
            }
        }
    }
}
