using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Movement is similiar to character state. It controls the character's actions.
    /// Put various movements which want to change character state in one character will help clarify the logic of controling the character.
    /// This Movement class is a base class full of general methods for inherance
    /// </summary>
    public class Movement : MonoBehaviour
    {
        /// <summary>
        /// Character facing direction
        /// </summary>
        public virtual int FacingDirection
        {
            // The base value is 0; subclasses that track a direction override it.
            get { return 0; }
        }

        /// <summary>
        /// whether use SnapToGround in this movement?
        /// If so, when character moving along uneven gronde, the character will adjust its height with the ground
        /// </summary>
        public virtual bool ShouldSnapToGround
        {
            // Snapping is on unless a subclass overrides this.
            get { return true; }
        }

        /// <summary>
        /// The Character animation state, for change 
        /// </summary>
        public virtual AnimationState AnimationState
        {
            // idle0 is the fallback animation for movements that do not pick their own.
            get { return AnimationState.idle0; }
        }

        /// <summary>
        /// The baseCollision will help deal with moving and collision
        /// </summary>
        protected BaseCollision baseCollision;

        /// <summary>
        /// Since Movement is an explicit member of the corresponding Character class, then create a reference here
        /// This reference can be used directly inside the class
        /// It refers to the same Character class as Collision above
        /// </summary>
        protected Character character;

        /// <summary>
        /// The character state this movement matches
        /// </summary>
        protected CharacterState State;

        /// <summary>
        /// Init this Movement
        /// </summary>
        /// <param name="character">The Character which controls this movement</param>
        public virtual Movement Init(Character character)
        {
            // Must run before anything else uses character, which stays null until then.
            // Subclasses do their own setup first and call this last.
            this.character = character;

            // Returns itself so the call can be chained when the movement is assigned.
            return this;
        }

        /// <summary>
        /// ——force the Movment to reset to initial statement
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Called on Physics.FixedUpdate
        /// </summary>
        public virtual bool DoMove()
        {
            return false;
        }

        /// <summary>
        /// Callback When character took damage
        /// </summary>
        /// <param name="info">The damage info describing the amount and how it happened</param>
        public virtual void DoDamage(DamageInfo info)
        {

        }

        /// <summary>
        /// Callback When character death
        /// </summary>
        /// <param name="info">The damage info describing the amount and how it happened</param>
        public virtual void DoDeath(DamageInfo info)
        {

        }

        /// <summary>
        /// When this Movemnet come to control the character (by WantsControl returns true)
        /// This callback will be called to let this Movemnet do something
        /// </summary>
        public virtual void GainingControl()
        {

        }

        /// <summary>
        /// When the character want to change to other Movemnet to control it
        /// It call this callback first to check if this Movemnet allow that
        /// </summary>
        /// <returns>return false if don't allow</returns>
        public virtual bool LosingControl()
        {
            // By default a movement refuses to hand over control.
            return false;
        }

        /// <summary>
        /// Movement controller will run a loop to select the movement among all available movements which wants control
        /// It will base on the respective priority
        /// </summary>
        public virtual int AnimationPriority
        {
            // Every movement defaults to priority 0; override this to rank above the others.
            get { return 0; }
        }

        /// <summary>
        /// Wants control
        /// </summary>
        public virtual bool WantsControl()
        {
            // By default a movement never asks for control; subclasses decide when they do.
            return false;
        }

        /// <summary>
        /// Whether AI must match movement in combo command?
        /// </summary>
        public virtual bool AIMatchCharacterState()
        {
            // This dereferences character, so it needs Init to have run. State is never assigned
            // in this class, so it keeps its default unless a subclass sets it.
            if (State == character.State)
                return true;
            return false;
        }

        /// <summary>
        /// Set this Movement facing direction
        /// </summary>
        /// <param name="direction"></param>
        public virtual void SetDirection(Vector2 direction)
        {

        }

        /// <summary>
        /// No-op hook for subclasses that react when this movement hits another character.
        /// </summary>
        public virtual void HitCharacter(Character character, DamageInfo info)
        {
        }

        public virtual void SwitchDirection()
        {
        }

        /// <returns>always false on this Class</returns>
        public virtual bool ForceMaintainControl()
        {
            return false;
        }

        /// <summary>
        /// 0 is an empty mask, so nothing is selected unless a subclass overrides this.
        /// </summary>
        public virtual LayerMask GetCollisionLayerMask()
        {
            return 0;
        }
    }
}
