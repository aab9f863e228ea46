using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base of a character's AI. The character asks it each frame whether to decide (its timer or
    /// what it senses) and takes the decided state; it also tells it of hits and of death.
    /// The base never decides on its own and keeps the character's state.
    /// </summary>
    public class AI : MonoBehaviour
    {
        protected Character character;

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        /// <summary>
        /// True when the AI's timer says it is time to decide.
        /// </summary>
        public virtual bool UpdateTimer()
        {
            return false;
        }

        /// <summary>
        /// True when the AI notices something it must decide on.
        /// </summary>
        public virtual bool Sense()
        {
            return false;
        }

        public virtual CharacterState Decide()
        {
            return character.State;
        }

        public virtual void Damaged(DamageInfo info)
        {
        }

        /// <summary>
        /// Marks the character dead.
        /// </summary>
        public virtual void Killed(DamageInfo info)
        {
            character.State = CharacterState.Dead;
        }
    }
}
