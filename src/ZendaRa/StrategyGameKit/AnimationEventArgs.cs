/*
 * Event data for an animation-state change: the new and previous AnimationState, plus a Loop flag
 * that only UpdateAnimationEventArgs sets. Loop is true only for idle0, and the constructor leaves
 * it false.
 */
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit{
	public class AnimationEventArgs:EventArgs{

		public AnimationEventArgs(AnimationState state,AnimationState previousState)
		{
			this.State = state;
			this.PreviousState = previousState;
		}

		public AnimationState State
		{	get;
			protected set;
		}

		public AnimationState PreviousState
		{	get;
			protected set;
		}

		public bool Loop
		{	get;
			protected set;
		}

		public virtual void UpdateAnimationEventArgs(AnimationState state,AnimationState previousState){
			this.State = state;
			this.PreviousState = previousState;
			string currentState = state.AsString();
			switch (state) {
			case AnimationState.idle0:
				Loop = true;
				break;

			default:
				Loop = false;
				break;
			}
		}
	}
}
