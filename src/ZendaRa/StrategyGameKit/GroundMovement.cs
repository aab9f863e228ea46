using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Character ground Movement class
    /// </summary>
    public class GroundMovement : Movement
    {
        /// <summary>
        /// Character 
        /// </summary>
        /// <param name="character"></param>
        /// <returns>Retrun its self</returns>
        public override Movement Init(Character character)
        {
            return base.Init(character);
        }
        /// <summary>
        /// Get control
        /// </summary>
        public override void GainingControl()
        {
        }
        /// <summary>
        /// Release control
        /// </summary>
        public override bool LosingControl()
        {
            return false;
        }

        /// <summary>
        /// Starts at idle until SetAnimation replaces it.
        /// </summary>
        private AnimationState ani = AnimationState.idle;
        /// <summary>
        /// Get AnimationState
        /// </summary>
        public override AnimationState AnimationState
        {
            get { return ani; }
        }



        /// <summary>
        /// Invoked before each frame executed
        /// </summary>
        /// <returns>false</returns>
        public override bool DoMove()
        {

            // For i = 0 to 8 this checks Keypad1 to Keypad9, so Keypad3 (i = 2) requests skin "2".
            // Only the first key pressed this frame is handled.
            for (int i = 0; i < 9; i++)
            {
                if (Input.GetKeyDown(KeyCode.Keypad1 + i))
                {
                    character.ChangeSkin(string.Empty + i);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// The chosen animation is reported until it is set again.
        /// </summary>
        public void SetAnimation(AnimationState state)
        {
            ani = state;
        }


       
    }
}
