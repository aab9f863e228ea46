/*
 * Event arguments wrapping a DamageInfo. The parameterless constructor leaves it null, and
 * UpdateDamageInfoEventArgs replaces it so the same instance can carry a later hit.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// DamageInfo通知参数
	/// </summary>
	public class DamageInfoEventArgs : System.EventArgs
	{
		public DamageInfoEventArgs (){}

		public DamageInfoEventArgs(DamageInfo damageInfo)
		{
			this.DamageInfo =damageInfo;
		}
		public DamageInfo DamageInfo{get;protected set;}

		public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
		{
			this.DamageInfo=damageInfo;
		}
	}
}
