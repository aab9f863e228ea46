/*
 * Animation states for characters, whose names serve as clip names through AsString. The static
 * constructor maps each enum value's number to its name once. AsString then looks that number up,
 * so a value outside the enum throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System;

namespace ZendaRa.StrategyGameKit{
	public enum AnimationState
	{
		NONE,

		idle,

        attack0_0,

        attack0_45,

        attack0_80,

        attack0_f20,

        attack1_0,

        attack1_45,

        attack1_80,

        attack1_f20,

        attack2_0,

        attack2_45,

        attack2_80,

        attack2_f20,

        attack3_0,

        attack3_45,

        attack3_80,

        attack3_f20,

        attack4_0,

        attack4_45,

        attack4_80,

        attack4_f20,

        attack5_0,

        attack5_45,

        attack5_80,

        attack5_f20,

        attack_x,

        reload_end,

        reload_start,

        takeOutGun,

        attackgun0,
        attackgun1,
        attackgun2,
        attackgun3,
        attackgun4,
        attackgun5,

        xx,

        attackknife,

        ass_ground_right_0,

        stag_ok,

        stag_fail,

        /// <summary>
        /// die0 restarts numbering at 2070, so die1 through idle0 follow from 2071 to 2081. The
        /// dictionary lookup works because it does not need the numbers to be contiguous.
        /// </summary>
        die0 = 2070,
        die1,

        die2,

        die3,

        enter_stage,
        enter_stag,
        walk0,
        qiangkou,

        replace_attackgun0,
        replace_attackgun1,
        replace_attackgun2,

        idle0
    }

	public static class AnimationStateExtensions{


		public static string AsString(this AnimationState state){
			return animationStatesAsStrings[(int)state];
		}
        static Dictionary<int, string> animationStatesAsStrings = new Dictionary<int, string>();

        static AnimationStateExtensions()
        {
            foreach (AnimationState state in Enum.GetValues(typeof(AnimationState)))
            {
                animationStatesAsStrings.Add((int)state, Enum.GetName(typeof(AnimationState), state));
            }
        }
    }
}
