/*
 * Movement used while a character is hurt. It has no behaviour of its own: each override returns a
 * fixed value or does nothing. Damage, which receives the hit and whether it was fatal, is left
 * for subclasses to fill.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 受伤移动对象（只关注受伤动作相关）
    /// </summary>
    public class DamageMovement : Movement
    {
        /// <summary>
        /// 持续执行逻辑，返回true代表自行处理状态切换
        /// </summary>
        public override bool DoMove()
        {
            return true;
        }

        /// <summary>
        /// 获得控制权
        /// </summary>
        public override void GainingControl()
        {

        }

        /// <summary>
        /// 失去控制权,返回true代表移出收回
        /// </summary>
        public override bool LosingControl()
        {
            return false;
        }

        public override Movement Init(Character character)
        {
            return base.Init(character);
        }

        /// <summary>
        /// Gets the DamageInfo of the hit and a flag that is true when the hit was fatal. This base
        /// version does nothing with them.
        /// </summary>
        public virtual void Damage(DamageInfo info, bool isDeath)
        {
            
        }
    }
}
