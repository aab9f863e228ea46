/*
 * Base component for timed effects on a character. Init stores the data and the character, then
 * starts a coroutine that removes the component after buffData.duration seconds. Until then,
 * Update calls DoBuff once every buffData.interval seconds. Subclasses put the actual effect in
 * DoBuff.
 */
using System.Collections;
namespace ZendaRa.StrategyGameKit
{
    using UnityEngine;
    /// <summary>
    /// buff基类
    /// </summary>
    public class Buff : MonoBehaviour
    {
        protected float intervalTimer; //每隔多久产生效果
        protected BuffData buffData;
        protected Character character; //实体，施加buff的那个实体

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="buffData"></param>
        public virtual void Init(BuffData buffData, Character character)
        {
            this.buffData = buffData;
            this.character = character;

            // Init must run right after AddComponent, because Update reads buffData on the next
            // frame.
            StartCoroutine(Remove(buffData.duration));//delay for a while then remove component
        }

        private void Update()
        {
            // intervalTimer starts at 0, so the effect applies on the first frame. With an
            // interval of 1, it then repeats about once per second.
            if (intervalTimer <= 0)
            {
                DoBuff();
                intervalTimer = buffData.interval;
            }
            else
            {
                intervalTimer -= Time.deltaTime;
            }
        }

        private IEnumerator Remove(float duration)
        {
            yield return new WaitForSeconds(duration);
            // Destroy(this) removes only this component, not the character's GameObject.
            Destroy(this);
        }

        /// <summary>
        /// 可重写,具体功能
        /// </summary>
        protected virtual void DoBuff()
        {

        }
    }
}
