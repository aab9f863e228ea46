using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// AIBasic input.
	/// </summary>
	public class AIBasicInput : BaseInput
	{
		/// <summary>
		/// Adds nothing to BaseInput, so every axis reads 0 and every button reads NONE.
		/// </summary>
		public AIBasicInput(){}
	}
}
