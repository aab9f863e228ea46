/*
 * Hit area that finds its owning Character among its parents on Start and reacts to a hit. It
 * pushes the character away from the damage box, plays the box's target effect on the character,
 * and marks it Dead once Blood is at or below zero.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 自身受击范围
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour, IHurtable
    {
        public CharacterPart part;
        protected Character character;
        public virtual Character Character { get { return character; } }
        void Awake()
        {
        }

        void Start()
        {
            // The parent lookup runs only while the field is still empty, so a value set earlier
            // is kept.
            if (character == null)
            {
                character = gameObject.GetComponentInParent<Character>();
            }

            if (character == null)
                Debug.LogError("Unable to find Enemy for EnemyHurtBox");
        }

        public virtual void Damage(DamageInfo info)
        {
            DamageBox damageBox = info.DamageBox;
			Character damageCharacter = damageBox.Character;
            DamageBoxData damageData = damageBox.DamageBoxData;
            Vector3 damageBoxPos = damageBox.transform.position;
            Vector3 targetPos = character.transform.position;
            // The direction points away from the box: a box at x=5 hitting a character at x=3
            // gives -1, pushing toward lower x. Equal x gives 1, and the effect is played facing
            // -dir.
            int dir = damageBoxPos.x > targetPos.x ? -1 : 1;
            // The push runs only for a positive targetShift; zero or a negative value skips it.
            if (damageData.targetShift > 0)
                character.PushCharacter(damageData.targetShift, damageData.targetShiftTime, dir);

            Debug.Log(damageData.targetEffectId);
            Singleton<ParticleManager>.Instance.PlayEffect(damageData.targetEffectId, damageBoxPos, character.transform, -dir, false);

            // This method never lowers Blood itself; it only reads it to decide on death.
            if (character.Blood <= 0)
            {
                character.State = CharacterState.Dead;
            }
        }
    }
}
