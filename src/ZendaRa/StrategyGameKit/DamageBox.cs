/*
 * Pooled hit area that deals damage to characters. CreateDamageBox takes an object from the
 * "damage_box" pool, places it at a base position plus an offset mirrored by direction, and calls
 * Init. Init picks a layer mask from the owner's side and the target type, plays a sound, and
 * schedules the return to the pool after the configured duration. While the box is active, Update
 * runs an overlap cast every frame and damages each character hurt box at most once. It also
 * applies the configured buff to each target. The hit set is cleared whenever the box goes back to
 * the pool, so the next use starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class DamageBox : PoolObject
    {
        /// <summary>
        /// 最大命中目标数
        /// </summary>
	    private const int MAX_HIT = 10;
        protected float duration;                               //持续时间
        /// <summary>
        /// Holds Character instance IDs, not collider IDs. A character with several hurt boxes is
        /// therefore hit only once per activation.
        /// </summary>
        protected HashSet<int> targetHashSet;                   //命中的目标的instanceID集合
        protected DamageBoxData damageBoxData;                  //伤害盒属性
        protected ProjectileData projectileData;                //弹丸属性
        protected Character character;                          //伤害盒对应的目标对象
        /// <summary>
        /// Passed into every DamageInfo. Projectile supplies its rigidbody velocity here.
        /// </summary>
        protected Vector3 damageCauserVelocity;                 //伤害发生者的速度
        protected RaycastHit2D[] raycastHit2DArray;             //投射到的目标对象数组
        /// <summary>
        /// Bit mask of the layers the casts in Update can hit. Init sets it from the owner's side
        /// and the target type.
        /// </summary>
        protected int layerMask;

        /// <summary>
        /// Only used with NearestOpponent. When it is set, only this character triggers the early
        /// return to the pool.
        /// </summary>
        private Character projectileTarget;                     //弹丸指向目标

        public DamageBoxData DamageBoxData
        {
            get { return damageBoxData; }
        }

        public ProjectileData ProjectileData
        {
            get { return projectileData; }
        }

        public Character Character
        {
            get { return character; }
        }

        public Vector3 DamageCauserVelocity
        {
            get { return damageCauserVelocity; }
        }

        //被激活时使用的初始化内容
        public virtual void Init(DamageBoxData damageBoxData, Character parent, Vector3 damageCauserVelocity,
            ProjectileData projectileData, Character target)
        {
            this.projectileData = projectileData;
            this.damageCauserVelocity = damageCauserVelocity;
            this.projectileTarget = target;

            // The cast results go into this fixed array, so at most MAX_HIT colliders are seen per
            // frame and extra overlaps are dropped.
            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            character = parent;
            this.damageBoxData = damageBoxData;
            this.duration = damageBoxData.duration;
            // The set survives pooling and is created only on first use. Remove and the
            // NearestOpponent hit clear it.
            if (targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }
            //进行筛选
            if (character.CharacterType == CharacterType.Player)
            {
                // Targets are relative to the owner. For a Player owner, Opponent means the
                // "Opponent" layer, and Myself or Teammate means the owner's own layer. All ORs
                // both bits together, so layers 8 and 9 would give 0x300.
                switch (damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        layerMask = 1 << LayerMask.NameToLayer("Opponent");
                        break;
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        layerMask = 1 << LayerMask.NameToLayer("Player");
                        break;
                    case TargetType.All:
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                        break;
                }
            }
            else if (character.CharacterType == CharacterType.Opponent)
            {
                // Mirror of the Player case: for an Opponent owner, the enemy side is the "Player"
                // layer.
                switch (damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        layerMask = 1 << LayerMask.NameToLayer("Player");
                        break;
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        layerMask = 1 << LayerMask.NameToLayer("Opponent");
                        break;
                    case TargetType.All:
                        layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                        break;
                }
            }
            // 撞击音效 敌人的技能攻击主角 or 主角寻找目标
            AudioManager.Instance.PlayTone(damageBoxData.toneName);

            // The removal timer starts only after all setup is done, and waits for the duration
            // copied from the data.
            StartCoroutine(Remove());
        }

        IEnumerator Remove()
        {
            yield return new WaitForSeconds(duration);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
            // The set is cleared after the return, so a reused box does not skip characters hit
            // during its previous use.
            targetHashSet.Clear();
        }

        /// <summary>
        /// Each frame, damages every character newly found inside the box. A box that finds no
        /// targets simply waits for the timer in Remove.
        /// </summary>
        void Update()
        {
            //检查范围内是否有目标并且造成伤害
            int count = 0;
            // Zero distance and a zero direction turn the cast into an overlap test at the current
            // position. Square uses boxSize as the full width and height, and Circle uses half of
            // boxSize.x as the radius. Any other box type leaves count at 0.
            switch (damageBoxData.boxType)
            {
                case BoxType.Square:
                    count = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y),
                        this.damageBoxData.boxSize, 0, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    count = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y),
                        this.damageBoxData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }
            //没有找到就返回
            if (count <= 0)
            {
                //生成伤害框之后未检测到目标，一段时间后自动销毁
                return;
            }
            //直接造成伤害
            int targetInstanceID = 0;
            for (int i = 0; i < count; i++)
            {
                // Colliders without a CharacterHurtBox cannot take damage and are skipped below.
                CharacterHurtBox hurtBox =
                    raycastHit2DArray[i].collider.gameObject.GetComponent<CharacterHurtBox>();
                // With Myself, the layer mask already selects the owner's side. This check drops
                // teammates, so only the owner's own hurt boxes pass.
                if (damageBoxData.targetType == TargetType.Myself && hurtBox != null && hurtBox.Character != character)
                {
                    continue;
                }

                //仅考虑有被击Collider2D组件可相应操作
                if (hurtBox == null)
                {
                    continue;
                }
                if (hurtBox.Character == null)
                {
                    continue;
                }

                // Deduplication is per character, so an overlap that lasts across frames deals
                // damage only once per activation.
                targetInstanceID = hurtBox.Character.GetInstanceID();
                if (targetHashSet.Contains(targetInstanceID))
                {
                    //已经添加过对该目标造成伤害
                    continue;
                }
                targetHashSet.Add(targetInstanceID);

                DamageInfo info = null;
                // NearestOpponent ends on the aimed character, or on any character when no aim was
                // given. In that case it deals damage, returns the box to the pool and stops the
                // frame. Other characters fall through to the plain damage block below.
                if (damageBoxData.targetType == TargetType.NearestOpponent)
                {
                    if (projectileTarget == null || hurtBox.Character == projectileTarget)
                    {
                        info = new DamageInfo(this, damageCauserVelocity, projectileData);
                        hurtBox.Damage(info);

                        // The buff is applied after the box returns to the pool.
                        // DealWithBuffIfExist only reads this object's position and config.
                        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                        //暂时直接添加
                        targetHashSet.Clear();

                        DealWithBuffIfExist(hurtBox.Character);
                        return;
                    }
                }
                {
                    // Normal path: each new character in the cast results is damaged and receives
                    // the buff in the same frame.
                    info = new DamageInfo(this, damageCauserVelocity, projectileData);
                    hurtBox.Damage(info);
                    DealWithBuffIfExist(hurtBox.Character);
                }
            }
        }

        /// <summary>
        /// Looks up damageBoxData.buffId in the shared buff table. Unknown IDs do nothing. Only
        /// BuffType.Cure is handled: it adds a new BuffCure to the hit character and plays the buff
        /// effect there. Every call adds another component, so repeated hits stack separate buffs.
        /// </summary>
        protected void DealWithBuffIfExist(Character character)
        {
            Buff buff = null;
            var buffId = this.damageBoxData.buffId;
            var buffDic = StrategyGameData.Instance.attackDataConfig.buffDataDictionary;
            if (!buffDic.ContainsKey(buffId))
            {
                return;
            }
            var buffData = buffDic[buffId];
            var buffType = buffData.buffType;
            if (buffType == BuffType.Cure)
            {
                buff = character.gameObject.AddComponent<BuffCure>();
                buff.Init(buffData, character);
                // direction is 1 when the box is to the right of the character and -1 otherwise. A
                // box at x=3 and a character at x=1 give 1.
                int direction = this.transform.position.x > character.transform.position.x ? 1 : -1;
                Singleton<ParticleManager>.Instance.PlayEffect(buffData.effectId, character.transform.position, character.transform, direction);
            }
        }

        /// <summary>
        /// Static spawn entry point. If the pool returns null, nothing is spawned.
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, Vector3 basePosition,
            int direction, Vector3 projectileVelocity, ProjectileData projectileData = null, Character target = null)
        {
            var damageboxGO = ResourceManager.Instance.GetObjectFromPool("damage_box", true, 5, typeof(DamageBox), true);
            if (damageboxGO != null)
            {
                // Only offset.x is mirrored by direction. An offset of (2, 1, 0) with direction -1
                // and a base of (10, 0, 0) places the box at (8, 1, 0).
                damageboxGO.transform.position = basePosition + new Vector3(direction * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                damageboxGO.GetComponent<DamageBox>().Init(damageBoxData, character, projectileVelocity, projectileData, target);
            }
        }
    }
}
