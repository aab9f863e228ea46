/*
 * Pooled projectile that flies using its Rigidbody2D and runs an overlap test with its shape every
 * frame. CreateProjectile takes an object from the pool at projectileData.resourcePath, places and
 * rotates it along the shoot vector, and calls Init. Init sets the velocity, splits the damage box
 * list, and starts a timer that returns the object to the pool after distance / speed seconds.
 * Update ends on a ground or defence hit. On the first hit against each character, it launches the
 * configured damage boxes through a coroutine on ZendaRaFramework, and the pass-through type
 * decides whether the projectile ends there. Subclasses fill the layers in SetLayerMask and react
 * in HitGround, HitOpponent and HitDefence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Projectile : PoolObject
    {
        /// <summary>
        /// 最大命中目标数
        /// </summary>
        private const int MAX_HIT = 10;
        /// <summary>
        /// Meant for SetLayerMask to set. Init copies it into groundLayerId right after that call.
        /// </summary>
        protected int targetGroundLayer;                        //目标地面layer
        /// <summary>
        /// Reset to false by Init. When true, Update stops at the first non-ground result each
        /// frame.
        /// </summary>
        protected bool isHitDefence;                            //已击中过防御物
        /// <summary>
        /// Character instance IDs already hit in this flight. The set is cleared when the
        /// projectile ends on a character hit.
        /// </summary>
        protected HashSet<int> targetHashSet;                   //命中的目标的instanceID集合
        protected float duration;                               //持续时间
        protected Rigidbody2D rgdbody2D;                        //刚体组件
        protected SpriteRenderer spriteRenderer;                //渲染组件
        protected Character character;                          //弹丸对应的目标对象
        protected Collider2D collider2D;                        //弹丸自身的碰撞盒
        protected ProjectileData projectileData;                //弹丸属性
        protected RaycastHit2D[] raycastHit2DArray;             //投射到的目标对象数组
        /// <summary>
        /// IDs from projectileData.damageBoxs split on '|'. Each ID is a key into
        /// damageBoxDataDictionary, so "a|b" spawns two boxes in that order.
        /// </summary>
        protected string[] damageBoxArray;                      //伤害盒列表
        /// <summary>
        /// Left for SetLayerMask overrides to fill. The casts see only these layers, so the ground
        /// and defence checks fire only if those layers are included.
        /// </summary>
        protected int layerMask;

        private int groundLayerId;                              //地面层级
        private int defenceLayerId;                             //防御物层级
        /// <summary>
        /// Counts damaging hits under DamagePass. Reaching maxPassiveNum ends the projectile and
        /// resets the count.
        /// </summary>
        private int currPassiveNum;                             //当前可被动次数

        public Rigidbody2D Rigidbody2D
        {
            get { return rgdbody2D; }
        }

        public SpriteRenderer SpriteRenderer
        {
            get { return spriteRenderer; }
        }

        public Character Character
        {
            get { return character; }
        }

        public Collider2D Collider2D
        {
            get { return collider2D; }
        }

        public ProjectileData ProjectileData
        {
            get { return projectileData; }
        }

        /// <summary>
        /// Caches the components. The null checks stop repeated calls on a pooled object from
        /// looking them up again.
        /// </summary>
        public override void InitOnce()
        {
            base.InitOnce();
            if (this.rgdbody2D == null)
            {
                this.rgdbody2D = GetComponent<Rigidbody2D>();
            }
            if (this.spriteRenderer == null)
            {
                this.spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            }
            if (this.collider2D == null)
            {
                this.collider2D = GetComponentInChildren<Collider2D>();
            }
        }

        //被激活时使用的初始化内容
        public virtual void Init(ProjectileData projectileData, Character parent, Vector2 shootVector)
        {
            // The hit handlers disable this component, which stops Update. Setting it back on here
            // reactivates a reused object.
            this.enabled = true;
            this.character = parent;
            this.projectileData = projectileData;
            // Lifetime is travel time: a distance of 10 at a speed of 20 gives 0.5 seconds. A
            // speed of 0 gives an infinite duration.
            this.duration = this.projectileData.distance / this.projectileData.speed;
            this.rgdbody2D.bodyType = RigidbodyType2D.Kinematic;
            this.collider2D.enabled = true;
            this.defenceLayerId = LayerMask.NameToLayer("Defence");
            this.currPassiveNum = 0;
            this.isHitDefence = false;

            this.damageBoxArray = projectileData.damageBoxs.Split('|');
            if (targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }
            // The body is Dynamic by the time the velocity is set, so physics moves the projectile
            // from here on.
            this.rgdbody2D.bodyType = RigidbodyType2D.Dynamic;
            this.rgdbody2D.velocity = shootVector;
            this.raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            // SetLayerMask must run before groundLayerId is copied, because an override may set
            // targetGroundLayer.
            SetLayerMask();
            this.groundLayerId = targetGroundLayer;
            //自动销毁
            StartCoroutine(DestroySelf(duration));
        }

        IEnumerator DestroySelf(float time)
        {
            yield return new WaitForSeconds(time);
            // Disabling the component does not stop this coroutine. It runs whether or not
            // anything was hit.
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }

        /// <summary>
        /// Hook for subclasses to set layerMask and targetGroundLayer. The base version does
        /// nothing.
        /// </summary>
        public virtual void SetLayerMask()
        {

        }

        void Update()
        {
            //检查范围内是否有目标并且造成伤害
		    int count = 0;
            // Zero-distance casts act as overlap tests at the current position, using
            // projectileData.boxSize. Any other box type leaves count at 0.
            switch (this.projectileData.boxType)
		    {
                case BoxType.Square:
                    count = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), this.projectileData.boxSize, 0, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    count = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), this.projectileData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }
            Debugx.Log("count : " + count);
            //没有找到就返回
            if (count <= 0)
            {
                return;
            }
            //直接造成伤害
            int targetInstanceID = 0;
            GameObject target = null;
            for (int i = 0; i < count; i++)
            {
                // Results are handled in cast order. The first ground or defence collider ends the
                // whole frame, even if later results are characters.
                target = raycastHit2DArray[i].collider.gameObject;
                //目标是地面，销毁
                if (target.layer == groundLayerId)
                {
                    //击中地面
                    this.HitGround();
                    return;
                }
                //若已经命中防御物了，就不重复处理，等待销毁
                if (isHitDefence)
                {
                    return;
                }
                //通知防御弹丸
                if (target.layer == defenceLayerId)
                {
                    // Defence hits call HitDefence and return without touching the hit set or the
                    // pass count.
                    HitDefence(target);
                    return;
                }
                CharacterHurtBox hurtBox = target.GetComponent<CharacterHurtBox>();
                // With Myself, only hurt boxes belonging to the owner get past this check.
                if (projectileData.targetType == TargetType.Myself && hurtBox != null && hurtBox.Character != character)
                {
                    continue;
                }

                //仅考虑有被击Collider2D组件可相应操作
                if (hurtBox == null)
                {
                    continue;
                }
                if(hurtBox.Character == null)
                {
                    continue;
                }

                // Deduplication is per character, so several hurt boxes on one character count as
                // one hit.
                targetInstanceID = 
                        hurtBox.Character.GetInstanceID();
                if (targetHashSet.Contains(targetInstanceID))
                {
                    //已经添加过对该目标造成伤害
                    continue;
                }
                targetHashSet.Add(targetInstanceID);

                // Only NotPass and DamagePass act on the hit. For any other type, the character is
                // recorded and the loop moves on.
                switch (projectileData.passThroughType)
                {
                    case PassThroughType.NotPass:
                        //不穿透，直接销毁自身
                        targetHashSet.Clear();

                        // Launched on ZendaRaFramework's runner so the delayed boxes still spawn
                        // after this projectile is disabled or pooled.
                        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(this.damageBoxArray, hurtBox.Character));

                        HitOpponent(hurtBox.transform);
                        // Both pass types return after the first new character, so at most one
                        // character is handled per frame.
                        return;
                    // With maxPassiveNum 3, the first two new characters spawn boxes with no
                    // target. The third spawns boxes aimed at itself, clears the set and ends the
                    // projectile.
                    case PassThroughType.DamagePass:
                        //受伤穿透
                        currPassiveNum++;
                        //大于等于最大穿透后需要销毁
                        if (currPassiveNum >= projectileData.maxPassiveNum)
                        {
                            currPassiveNum = 0;
                            targetHashSet.Clear();

                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(this.damageBoxArray, hurtBox.Character));

                            HitOpponent(hurtBox.transform);
                        }
                        else
                        {
                            // A null target means NearestOpponent boxes accept the first character
                            // they find.
                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(this.damageBoxArray, null));
                        }
                        return;
                }
            }
        }

        /// <summary>
        /// 创建弹丸
        /// </summary>
        /// <param name="projectileData"></param>
        /// <param name="character"></param>
        /// <param name="basePosition"></param>
        /// <param name="shootVector"></param>
        public static void CreateProjectile(ProjectileData projectileData, Character character, Vector3 basePosition, Vector3 shootVector, int direction)
        {
            var go = ResourceManager.Instance.GetObjectFromPool(projectileData.resourcePath, true, 20, typeof(Projectile), false);
            //计算子弹方向偏移向量
            Vector3 bulletShootVector = Quaternion.FromToRotation(Vector3.right, shootVector) *
                      projectileData.colliderStartOffset.normalized;

            //计算concat偏移位置
            go.transform.position = basePosition + bulletShootVector * projectileData.colliderStartOffset.magnitude;
            // Local right points along shootVector, matching the offset rotation above. An offset
            // of (1, 0, 0) with shootVector (0, 5, 0) places the object 1 unit above basePosition.
            go.transform.rotation = Quaternion.FromToRotation(Vector3.right, shootVector);

            // The first child, if there is one, is placed at particleStartOffset in local space,
            // so it follows this rotation.
            if (go.transform.childCount > 0)
            {
                go.transform.GetChild(0).localPosition = projectileData.particleStartOffset;
            }
            var projectile = go.GetComponent<Projectile>();
            // The velocity comes from the world-space shootVector, not from the offset or the
            // rotation.
            projectile.Init(projectileData, character, shootVector);
        }

        /// <summary>
        /// Spawns the listed boxes in order and waits for each box's delayTime before spawning it,
        /// so the delays add up. Delays of 0.2 and 0.3 spawn the second box 0.5 seconds after the
        /// hit.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] damageBoxArray, Character target = null)
        {
            for (int i = 0; i < damageBoxArray.Length; i++)
            {
                //生成伤害框
                string damageBoxId = damageBoxArray[i];
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];

                if (damageBoxData.delayTime > 0)
                {
                    yield return new WaitForSeconds(damageBoxData.delayTime);
                }

                // Position, facing and velocity are read as each box spawns, so delayed boxes use
                // where the projectile is by then.
                Vector3 basePosition = transform.position;
                // Facing comes from the sign of localScale.x, not from the rotation set in
                // CreateProjectile.
                int direction = transform.localScale.x > 0 ? 1 : -1;

                Singleton<ParticleManager>.Instance.PlayEffect(damageBoxData.effectId, basePosition, character.transform, direction);
                // The shooter, not the hit character, becomes the box owner, so the box's layer
                // mask follows the shooter's side.
                DamageBox.CreateDamageBox(damageBoxData, character, basePosition, direction, new Vector3(rgdbody2D.velocity.x, rgdbody2D.velocity.y, 0), projectileData, target);

            }
        }

        /// <summary>
        /// 当弹丸击中地面时
        /// </summary>
        public virtual void HitGround()
        {
            //禁用自身
            this.enabled = false;
        }

        /// <summary>
        /// 当击中对手时
        /// </summary>
        /// <param name="parent"></param>
        public virtual void HitOpponent(Transform parent)
        {
            //禁用自身
            this.enabled = false;
        }


        /// <summary>
        /// Disabling stops Update but not the return-to-pool timer, which still fires at the end of
        /// the duration.
        /// </summary>
        protected virtual void HitDefence(GameObject target)
        {
            this.enabled = false;
        }
    }
}
