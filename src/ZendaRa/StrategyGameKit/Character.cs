/*
 * Drives one game character in Unity. Each frame an optional AI picks a state. Then the child
 * Movement components compete for control, and the winner moves the character and sets its
 * animation state. Initialize fills in identity and attachment transforms, then calls
 * InitMovement; that must run before the first Update, because DoUpdate and
 * TransitionMovementControl read the movements array, event args and groundMovement it sets up.
 * Damage lowers Blood and calls Kill once it reaches zero, which informs the AI, plays effects and
 * posts a notification. Gravity, foot raycasts, pushes and Spine skin changes all act on the same
 * Velocity and transform.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Combines Unity callbacks, movement arbitration, health and animation bookkeeping; the
    /// Movement children found in InitMovement hold the actual motion logic.
    /// </summary>
    public class Character : PoolObject, IMob, IStrategy
    {
        #region 事件
        public event EventHandler<AnimationEventArgs> ChangeAnimationState;
        public event EventHandler<EventArgs> SwitchFaceDireciton;
        public event EventHandler<EventArgs> DamagedEvent;
        public event EventHandler<EventArgs> DeadEvent;
        public event EventHandler<EventArgs> FireEvent;
        public event EventHandler<EventArgs> MoveDistanceEvent;


        /// <summary>
        /// Delegate invoked by BossRight with the given index; when nothing is attached, BossRight
        /// does nothing.
        /// </summary>
        public BossKeyRightEvent BossKeyRight;
        public void BossRight(int index)
        {
            if (BossKeyRight!=null)
            {
                BossKeyRight(index);
            }
        }

        /// <summary>
        /// Re-raises ChangeAnimationState with the shared args as they stand, without writing new
        /// current or previous states into them.
        /// </summary>
        public virtual void OnChangeAnimationState()
        {
            if (ChangeAnimationState != null)
                ChangeAnimationState(this, animationEventArgs);
        }

        public virtual void OnSwitchDirection()
        {
            if (SwitchFaceDireciton != null)
                SwitchFaceDireciton(this, null);
        }

        /// <summary>
        /// Writes the new and previous states into the single reused args object before raising the
        /// event, so handlers must read it during the call rather than keep it. Only the
        /// AnimationState setter calls this, and only when the value changes.
        /// </summary>
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
        {
            if (ChangeAnimationState != null)
            {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);

                ChangeAnimationState(this, animationEventArgs);
            }
        }
        #endregion

        #region 属性
        private bool isFinish;
        private int currKnifeEscape;
        private int currErrorEscape;
        /// <summary>
        /// Starting facing sign, copied into currentFacingDirection at the end of InitMovement; 0
        /// is inside the range, and LastFacedDirection then reports 1.
        /// </summary>
        [HideInInspector, Range(-1, 1)]
        public int startFacingDirection = 1;
        [HideInInspector]
        public float terminalVelocity = -15f;         //最大下降速度
        public float customGravity = -15f;              //自定义重力系数
        public BaseInput input;                         //输入对象
        protected bool Active = true;                 //人物是否存活
        public LayerMask geometryLayerMask;             //地面可行走物体的层
        public LayerMask sideLayerMask;                 //侧面可行走物体的层
        /// <summary>
        /// Recomputed from scratch on every ApplyFeetCollisions call and false until that first
        /// runs.
        /// </summary>
        private bool grounded;                          //是否在地上
        /// <summary>
        /// Created in InitMovement only when characterCanFall is true; the two side colliders only
        /// when detectSideCollisions is true, and they stay null otherwise.
        /// </summary>
        protected NoAllocationRaycast footCollider;    //脚部的碰撞盒
        protected NoAllocationRaycast rightSideCollider;       //右侧的碰撞盒
        protected NoAllocationRaycast leftSideCollider;        //左侧的碰撞盒
        [HideInInspector]
        public AnimationState defaultAnimationState;         //默认动画状态播放
        [HideInInspector]
        public bool characterCanFall;                        //是否掉落
        [HideInInspector]
        public float feetHeight;				//脚底高度
        [HideInInspector]
        public float groundedLookAhead;            //地面前瞻盒子碰撞范围，影响爬坡效果
        [HideInInspector]
        public float feetWidth;					//脚底宽度
        [HideInInspector]
        public bool detectSideCollisions;        //是否能侦探到侧面碰撞
        [HideInInspector]
        public float sideHeight;                 //侧面发射射线检测距离
        [HideInInspector]
        public float sideWidth;                  //侧面宽度
        public Transform feetPos;                       //脚底起始位置
        public Transform rootPos;                       //身体中心位置
        public Transform shadow;
        [HideInInspector]
        public AI ai;                        // ai

        protected Transform myTransform;                          //人物的transform组件
        protected AnimationState animationState;                  //人物的动画状态
        protected string overrideState;                           //用户覆盖动画状态名称
        protected AnimationEventArgs animationEventArgs;          //事件响应参数
        protected DamageInfoEventArgs damageEventArgs;            //伤害事件响应参数
        protected int currentFacingDirection;                     //面对的方向
        protected Character currentTarget;                            //当前被攻击的目标对象
        /// <summary>
        /// Copied from the active movement on every DoUpdate.
        /// </summary>
        protected int animationPriority;                          //动画的优先级，与movement的优先一直
        protected Movement deathMovement;
        public GroundMovement groundMovement;
        protected Movement airMovement;
        protected DamageMovement damageMovement;
        public OpponentEnterStageMovement enterMovement;
        /// <summary>
        /// Movement that currently controls motion and animation; chosen in
        /// TransitionMovementControl and run each frame by DoUpdate.
        /// </summary>
        protected Movement activeMovement;
        /// <summary>
        /// Attack movement currently running; set when an attack starts and cleared by
        /// FinishedAttack. While it is set, no new attack is started.
        /// </summary>
        protected Movement activeAttack;
        /// <summary>
        /// All Movement components in children, in GetComponentsInChildren order; that order is
        /// also the priority order TransitionMovementControl uses.
        /// </summary>
        protected Movement[] movements;
        protected Attacks attacks;
        public PressAttacks pressAttacks;
        public EnemyDirection generateDir;          //Mob生成的方向
        public bool isReverse;                        //生成方向是否反向
        public PressDir pressDir;               //连续点击切换目标的方向  为了镜像翻转
        protected Transform head;
        protected Transform body;

        /// <summary>
        /// Remaining push distance and signed push speed, set by PushCharacter; DoUpdate calls
        /// DoPush while pushDistance is above zero.
        /// </summary>
        private float pushDistance;
        private float pushSpeed;

        private int currentWeaponCount;
        private int maxWeaponCount;

        private int maxMoveDistance;
        private int currentMoveDistance;

        public float delayAttackTimer;          //延迟发起攻击
        public float delayAttackTime;

        /// <summary>
        /// 输入对象
        /// </summary>
        public BaseInput Input
        {
            get
            {
                return input;
            }
        }
        /// <summary>
        /// 移动锁定的伤害事件接口
        /// </summary>
        public DamageMovement DamageMovement
        {
            get
            {
                return damageMovement;
            }

        }

        /// <summary>
        /// 当前正在攻击的movemnt
        /// </summary>
        public Movement ActiveAttack
        {
            get
            {
                return activeAttack;
            }
        }

        public Transform gunTran;       // 武器transform
        public Transform gunPoint;      //武器发射点
        public Transform chestPoint;    //胸口点
        public Transform bellyPoint;    //腰部点、肚子点
        public Transform shootPos;     //角色实际发射点
        public int errorEscapeForSkin;  //皮肤换算给的容错次数
        public int errorEscapeForWeapon;    //武器加成给的容错次数
        [HideInInspector]
        public SpecialCharacterState state;     //特殊行为状态
        [HideInInspector]
        public List<PressInfo> pressList = new List<PressInfo>();       //技能连按数值存储
        public Attacks Attacks
        {
            get
            {
                return attacks;
            }
            set
            {
                attacks = value;
            }
        }
        /// <summary>
        /// 角色的头节点
        /// </summary>
        public Transform Head
        {
            get
            {
                return head;
            }
            set
            {
                head = value;
            }
        }

        /// <summary>
        /// 角色的身体节点
        /// </summary>
        public Transform Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
            }
        }
        /// <summary>
        /// 当局的武器数
        /// </summary>
        public int CurrentWeaponCount
        {
            get
            {
                return currentWeaponCount;
            }
        }
        /// <summary>
        /// 最大武器数
        /// </summary>
        public int MaxWeaponCount
        {
            get
            {
                return maxWeaponCount;
            }
        }

        /// <summary>
        /// 最大台阶数
        /// </summary>
        public int MaxMoveDistance
        {
            get
            {
                return maxMoveDistance;
            }
        }
        /// <summary>
        /// 当前走过的台阶数
        /// </summary>
        public int CurrentMoveDistance
        {
            get
            {
                return currentMoveDistance;
            }
        }
        /// <summary>
        /// The setter raises errorEscape with the new value on every assignment, including each +=
        /// from InitItemData and assignments that leave the value unchanged.
        /// </summary>
        public int CurrErrorEscape
        {
            get { return currErrorEscape; }
            set
            {
                currErrorEscape = value;
                if (errorEscape != null)
                {
                    errorEscape(currErrorEscape);
                }
            }
        }

        /// <summary>
        /// Same pattern as CurrErrorEscape, raising knifeEscape on every assignment.
        /// </summary>
        public int CurrKnifeEscape
        {
            get { return currKnifeEscape; }
            set
            {
                currKnifeEscape = value;
                if (knifeEscape != null)
                {
                    knifeEscape(currKnifeEscape);
                }
            }
        }

        public virtual int ContinueShootCount { get; private set; } //cdcontinue count

        public virtual float MaxBlood { get; set; }             //最大血量

        public virtual float Blood { get; set; }

        public ErrorEscapeEvent errorEscape;

        public KnifeEscapeEvent knifeEscape;

        /// <summary>
        /// Both totals start at 0 and only grow through InitItemData.
        /// </summary>
        public float addCoinValue = 0;
        public float AddAccumulator = 0;

        public DeadType deadType = DeadType.Normal;

        #endregion

        #region 方法 
        void Start()
        {

        }
        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        /// <summary>
        /// Runs once per frame. The AI decides when its timer fires or, failing that, when Sense
        /// reports something; the else keeps Sense from running on frames where the timer already
        /// fired. Movement runs after the decision, so it sees the new State.
        /// </summary>
        void Update()
        {
            if (ai != null)
            {
                if (ai.UpdateTimer())
                    State = ai.Decide();
                else if (ai.Sense())
                    State = ai.Decide();
            }

            DoUpdate();

            // The shadow follows the belly point horizontally and keeps its own height, except for
            // Knife characters, whose shadow height is pinned to a fixed value.
            if (shadow != null)
            {
                if (bellyPoint != null)
                    shadow.position = new Vector3(bellyPoint.position.x, shadow.position.y, shadow.position.z);

                if (this.CharacterType == CharacterType.Knife)
                    shadow.position = new Vector3(shadow.position.x, -2.88f, shadow.position.z);
            }
        }

        public List<SpecialPropertyData> itemDataList = new List<SpecialPropertyData>();
        /// <summary>
        /// 读取特殊道具数据
        /// </summary>
        public void InitItemData()
        {
            for (int i = 0; i < itemDataList.Count; i++)
            {
                SpecialPropertyData data = itemDataList[i];
                if (data == null) continue;

                switch (data.Type)
                {
                    case SpecialPropertyType.ErrorEscape:
                        CurrErrorEscape += data.GetInt();
                        break;
                    case SpecialPropertyType.AddCoin:
                        addCoinValue += data.GetFloat();
                        break;
                    case SpecialPropertyType.KnifeEcape:
                        CurrKnifeEscape += data.GetInt();
                        break;
                    case SpecialPropertyType.AddAccumulator:
                        AddAccumulator += data.GetFloat();
                        Debugx.Log("test for jdoe" + AddAccumulator);
                        break;
                    default:
                        break;
                }
            }
        }
        private MonsterData monsterInfo;
        public MonsterData MonsterInfo
        {
            get
            {
                return monsterInfo;
            }
            set { monsterInfo = value; }
        }
        /// <summary>
        /// 初始化character
        /// </summary>
        /// <param name="characterType"></param>
        /// <param name="characterId"></param>
        /// <param name="dir"></param>
        /// <param name="pressDir"></param>
        /// <param name="isReverse"></param>
        public virtual void Initialize(CharacterType characterType, string characterId, EnemyDirection dir = EnemyDirection.Left, PressDir pressDir = PressDir.Up, bool isReverse = false)
        {
            this.CharacterType = characterType;
            this.CharacterId = characterId;
            this.CharacterData = StrategyGameData.Instance.characterDataConfig.characterDataModelDictionary[characterId];
            this.generateDir = dir;
            this.isReverse = isReverse;
            this.pressDir = pressDir;

            gunPoint = transform.FindDeepChild("wuqidian");
            chestPoint = transform.FindDeepChild("dabi1");
            bellyPoint = transform.FindDeepChild("shenti");
            gunTran = transform.FindDeepChild("wuqi");
            // The shoot point's child name ends in the player's weapon id minus 100000: a WeaponId
            // of "100003" looks for "qiangkou3". int.Parse throws if the id is not a whole number.
            shootPos = transform.FindDeepChild("qiangkou" + (int.Parse(GameData.Instance.profileDictionary["0"].WeaponId) - 100000));
            shadow = transform.FindDeepChild("shadow");

            InitMovement();
        }

        /// <summary>
        /// 初始化character的所有组件
        /// </summary>
        protected virtual void InitMovement()
        {
            ai = GetComponent<AI>();

            if (ai != null)
            {
                // Only characters with an AI load monster data, keyed by CharacterId, so
                // Initialize must have set the id before this runs.
                MonsterInfo = GameData.Instance.monsterDataDictionary[CharacterId];
                ai.Init(this);
            }
            // Health always starts at 100 out of 100 here, without reading CharacterData.
            MaxBlood = 100;
            Blood = 100;
            animator = GetComponentInChildren<Animator>();
            myTransform = transform;
            //获取所有movement
            movements = GetComponentsInChildren<Movement>();
            for (int i = 0; i < movements.Length; i++)
            {
                // The enabled check applies only to attacks; a disabled DeathMovement or
                // GroundMovement is still picked up.
                if (movements[i] is Attacks && attacks == null && movements[i].enabled == true)
                    attacks = (Attacks)movements[i];
                if (movements[i] is DeathMovement && deathMovement == null)
                    deathMovement = movements[i];
                if (movements[i] is GroundMovement && groundMovement == null)
                    groundMovement = (GroundMovement)movements[i];
                if (movements[i] is DamageMovement && damageMovement == null)
                    damageMovement = (DamageMovement)movements[i];
                if (movements[i] is PressAttacks && pressAttacks == null)
                    pressAttacks = (PressAttacks)movements[i];
                if (movements[i] is OpponentEnterStageMovement && enterMovement == null)
                    enterMovement = (OpponentEnterStageMovement)movements[i];
               
                movements[i].Init(this);
            }
            //初始化碰撞盒
            if (characterCanFall)
            {
                footCollider = new NoAllocationRaycast();
                footCollider.Mob = this;
                footCollider.RaycastType = MyRaycastType.FOOT;
                footCollider.Extent = new Vector3(feetWidth, feetHeight);
                footCollider.Transform = transform;
                footCollider.LayerMask = geometryLayerMask;
                footCollider.LookAhead = groundedLookAhead;
                footCollider.mainCharcter = this;

            }
            if (detectSideCollisions)
            {
                rightSideCollider = new NoAllocationRaycast();
                rightSideCollider.Mob = this;
                rightSideCollider.RaycastType = MyRaycastType.SIDE_RIGHT;
                rightSideCollider.Extent = new Vector3(sideWidth, 0);
                rightSideCollider.Transform = transform;
                rightSideCollider.LayerMask = sideLayerMask;
                rightSideCollider.LookAhead = 0.05f;

                leftSideCollider = new NoAllocationRaycast();
                leftSideCollider.Mob = this;
                leftSideCollider.RaycastType = MyRaycastType.SIDE_LEFT;
                // The left collider mirrors the right one through a negative width; both look 0.05
                // ahead.
                leftSideCollider.Extent = new Vector3(-sideWidth, 0);
                leftSideCollider.Transform = transform;
                leftSideCollider.LayerMask = sideLayerMask;
                leftSideCollider.LookAhead = 0.05f;
            }
            activeAttack = null;

            // One args object is allocated here and reused for every animation change event.
            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            damageEventArgs = new DamageInfoEventArgs();
            currentFacingDirection = startFacingDirection;

        }

        /// <summary>
        /// 更新
        /// </summary>
        protected virtual void DoUpdate()
        {
            PreviousVelocity = Velocity;
            TransitionMovementControl();
            if (pushDistance > 0)
                DoPush();

            if (activeMovement != null)
            {

                //执行强制的movement
                activeMovement.DoMove();
                animationPriority = activeMovement.AnimationPriority;
                AnimationState = activeMovement.AnimationState;
            }
        }

        public void LateUpdate()
        {

        }

        /// <summary>
        /// 移动状态切换
        /// </summary>
        protected virtual void TransitionMovementControl()
        {
            //优先状态攻击状态获取控制权
            for (int i = 0; i < movements.Length; i++)
            {
                // A new attack starts only if none is running. Reset sets State back to Default
                // and re-enables the hurt box before Attack runs.
                if (movements[i].enabled == true && movements[i] is Attacks && activeAttack == null && ((Attacks)movements[i]).WantsAttack())
                {
                    Reset();
                    ((Attacks)movements[i]).Attack();
                    if (activeMovement != movements[i])
                    {
                        if (activeAttack != null)
                            activeAttack.LosingControl();
                        movements[i].GainingControl();
                        activeAttack = movements[i];
                    }
                    // At most one attack starts per frame.
                    break; //确保每次攻击时不继续下去
                }
            }
            // A movement that insists on control blocks every non-attack switch this frame, though
            // attacks above have already had their chance.
            if (activeMovement != null && activeMovement.enabled == true && activeMovement.ForceMaintainControl())
                return;
            //强制lockmovement
            for (int i = 0; i < movements.Length; i++)
            {
                // Array order is priority: the first non-attack movement that wants control wins.
                // The switch only happens when the current movement's LosingControl returns false;
                // with no current movement it takes control at once.
                if (movements[i].WantsControl() && !(movements[i] is Attacks))
                {
                    if (activeMovement == null || (activeMovement != movements[i] && activeMovement.LosingControl() == false))
                    {
                        movements[i].GainingControl();
                        activeMovement = movements[i];
                    }
                    return;
                }
            }
            // Fallback when no movement holds control. AI characters start with the entry movement
            // if they have one, else the ground movement; all others get the ground movement, so
            // groundMovement must exist for this path.
            if (activeMovement == null)
            {
                if (ai != null)
                {
                    if (enterMovement != null)
                    {
                        enterMovement.GainingControl();
                        activeMovement = enterMovement;
                    }
                    else
                    {
                        groundMovement.GainingControl();
                        activeMovement = groundMovement;
                    }
                    return;
                }
                groundMovement.GainingControl();
                activeMovement = groundMovement;
                if (grounded)
                {

                    if (activeMovement == groundMovement)
                        return;
                    if (activeMovement != null)
                        activeMovement.LosingControl();
                    groundMovement.GainingControl();
                    activeMovement = groundMovement;
                    State = CharacterState.Ground;
                }
            }
        }

        /// <summary>
        /// 脚部的碰撞检测
        /// </summary>
        protected virtual void DoFeetCollisions()
        {

            if (characterCanFall)
            {
                ApplyFeetCollisions();
                if (!grounded)
                    ApplyGravity();
            }
        }

        /// <summary>
        /// 人物转向
        /// </summary>
        public virtual void SwitchDirection()
        {
            //更改人物面对方向
            currentFacingDirection *= -1;
            if (State == CharacterState.Dead || movements == null)
                return;

            for (int i = 0; i < movements.Length; i++)
                movements[i].SwitchDirection();

            OnSwitchDirection();
        }
        /// <summary>
        /// 一些状态的恢复
        /// </summary>
        public virtual void Reset()
        {
            State = CharacterState.Default;
            CharacterHurtBox characterHitBox = gameObject.GetComponentInChildren<CharacterHurtBox>();
            if (characterHitBox != null && characterHitBox.GetComponent<Collider2D>() != null)
            {
                characterHitBox.GetComponent<Collider2D>().enabled = true;
            }
        }

        /// <summary>
        /// 侦测是否攻击完成
        /// </summary>
        public virtual void FinishedAttack()
        {
            activeAttack = null;
        }

        /// <summary>
        /// 恢复体力
        /// </summary>
        /// <param name="amount"></param>
        public virtual void Heal(int amount)
        {

        }

        /// <summary>
        /// 伤害（hitAction中调用 ）
        /// </summary>
        public virtual void Damage(DamageInfo info, float damageAmount,DeadType type = DeadType.Normal)
        {
            if (ai != null)
            {
                ai.Damaged(info);
            }

            if (Blood > 0)
            {
                Blood -= damageAmount;
                if (Blood <= 0)
                {
                    Kill(info, type);
                }
            }
        }

        /// <summary>
        /// A killing hit, as large as the skill's and a shot's.
        /// </summary>
        public virtual void Damage()
        {
            Damage(null, 1000f);
        }

        /// <summary>
        /// 死亡
        /// </summary>
        public virtual void Kill(DamageInfo info,DeadType type = DeadType.Normal)
        {
            if (ai != null)
            {
                ai.Killed(info);  //杀死该单位

                deadType = type;
                // Only a full kill gets the extra sound and effect; Knife types use a different
                // effect, mirrored by the negated sign of the x scale.
                if (DeadType.AllKill == type)
                {
                    AudioManager.Instance.PlayTone("Kill_Head");
                    if (this.CharacterType == CharacterType.Knife)
                    {
                        Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Max_Spark", this.transform.position, null, -(int)transform.localScale.x);
                    }
                    else
                    {
                        Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", this.transform.position, null, -(int)transform.localScale.x);
                    }

                }
                Singleton<XJEventManager>.Instance.PostNotification("MonsterKilled", this);

            }
            else
            {
                GetComponentInChildren<Collider2D>().enabled = false;
                transform.FindDeepChild("wuqidian").gameObject.SetActive(false);
                Singleton<XJEventManager>.Instance.PostNotification("GameLose", this);
            }

            if (DeadEvent != null)
            {
                DeadEvent(this, null);
            }
        }
        /// <summary>
        /// 游戏对象的位移
        /// </summary>
        /// <param name="x">x位移的大小</param>
        /// <param name="y">y位移的大小</param>
        /// <param name="applyYTransformsInWorldSpace">Y轴方向的位移是否在世界空间（true）</param>
        public virtual void Translate(float x, float y, bool applyYTransformsInWorldSpace)
        {
            if (applyYTransformsInWorldSpace)
            {
                myTransform.Translate(0, y, 0, Space.World);
                myTransform.Translate(x, 0, 0, Space.Self);
            }
            else
            {
                myTransform.Translate(x, y, 0, Space.Self);
            }
        }
        /// <summary>
        /// 速度的增值
        /// </summary>
        /// <param name="x">x轴增值</param>
        /// <param name="y">y轴增值</param>
        public virtual void AddVelocity(float x, float y)
        {
            Velocity = new Vector2(Velocity.x + x, Velocity.y + y);
            if (Velocity.y < terminalVelocity)
                Velocity = new Vector2(Velocity.x, terminalVelocity);
        }
        /// <summary>
        /// 设置X轴的速度
        /// </summary>
        /// <param name="x"></param>
        public virtual void SetVelocityX(float x)
        {
            Velocity = new Vector2(x, Velocity.y);
        }
        /// <summary>
        /// 设置Y轴的速度
        /// </summary>
        /// <param name="y"></param>
        public virtual void SetVelocityY(float y)
        {
            Velocity = new Vector2(Velocity.x, y);
            if (Velocity.y < terminalVelocity)
                Velocity = new Vector2(Velocity.x, terminalVelocity);
        }
        /// <summary>
        /// 添加动画状态
        /// </summary>
        /// <param name="state"> 动画状态类型</param>
        public virtual void AddAnimationState(AnimationState state)
        {
            this.AnimationState = state;
        }

        /// <summary>
        /// 增加重力
        /// </summary>
        public virtual void ApplyGravity()
        {
            //Add Y gravity
            AddVelocity(0, TimeManager.FrameTime * customGravity);
            if (Velocity.y < terminalVelocity)
                SetVelocityY(terminalVelocity);
            //translate

            Translate(0, Velocity.y * TimeManager.FrameTime, false);

        }

        /// <summary>
        /// 脚部碰撞效果
        /// </summary>
        public virtual void ApplyFeetCollisions()
        {

            float distanceToGround = 0; //离地面的距离
            float distanceToSnapTo = float.MaxValue; //最小值
            GroundLayer = -1;

            grounded = false;

            RaycastHit2D hit = footCollider.GetRaycastHit();

            if (hit.collider != null)
            {  //碰撞到了
                // With Length 0.5, LookAhead 0.1 and fraction 0.5, the distance is 0.3 - 0.5 =
                // -0.2.
                float distance = (hit.fraction * (footCollider.Length + footCollider.LookAhead)) - footCollider.Length;
                // distanceToGround starts at 0, so it only ever takes negative distances.
                if (distance < distanceToGround)
                    distanceToGround = distance;

                if (distance <= groundedLookAhead)
                {
                    grounded = true;
                    if (distance < distanceToSnapTo) //就近原则
                        distanceToSnapTo = distance;
                    GroundLayer = hit.collider.gameObject.layer;
                }
            }
            if (grounded)
            {
                // Landing cancels downward speed but keeps upward speed, so an upward move that
                // starts while grounded is not stopped.
                if (Velocity.y <= 0)
                {
                    SetVelocityY(0);
                }
            }
            // Embedded feet rise by half the depth each frame, -0.2 giving a 0.1 lift, so the rest
            // is removed over later frames; falling speed is zeroed as well.
            if (distanceToGround < 0)
            {
                Translate(0, -distanceToGround / 2, false);
                if (Velocity.y < 0)
                    SetVelocityY(0);
            }
            else if (grounded && activeMovement.ShouldSnapToGround)
            {
                Translate(0, -distanceToSnapTo, true);
            }
        }
        public virtual void ApplySideCollisions()
        {

        }
        /// <summary>
        /// Converts a distance and duration into a signed speed: distance 2, time 0.5 and direction
        /// -1 give -4 units per second along local X. time must be non-zero.
        /// </summary>
        public void PushCharacter(float distance, float time, int direction)
        {
            pushDistance = distance;
            pushSpeed = (direction * distance) / time;
        }

        /// <summary>
        /// Moves by speed times frame time and subtracts the absolute step; the push ends once the
        /// remainder reaches zero or below, so the final step may go slightly past. At speed -4 and
        /// a 0.02 frame, each step is 0.08, and a 2-unit push takes 25 frames.
        /// </summary>
        private void DoPush()
        {
            float distanceTraveled = pushSpeed * TimeManager.FrameTime;
            Translate(distanceTraveled, 0, false);
            pushDistance -= Mathf.Abs(distanceTraveled);
        }

        /// <summary>
        /// Same steps as ChangeSkin, applied to the bridge's second skeleton and leaving the first
        /// untouched.
        /// </summary>
        public void ChangeWeapon(string skinName)
        {
            SkeletonAnimation skeAnimation2 = this.AnimationBridge.skeletonAnimation2;
            if (skeAnimation2 != null)
            {
                skeAnimation2.Skeleton.SetSkin(skinName);
                skeAnimation2.Skeleton.SetSlotsToSetupPose();
                skeAnimation2.AnimationState.Apply(skeAnimation2.Skeleton);
            }
        }

        /// <summary>
        /// 改变皮肤
        /// </summary>
        /// <param name="skinName"></param>
        public void ChangeSkin(string skinName)
        {
            SkeletonAnimation skeAnimation = this.AnimationBridge.skeletonAnimation;
            if (skeAnimation != null)
            {
                skeAnimation.Skeleton.SetSkin(skinName);
                skeAnimation.Skeleton.SetSlotsToSetupPose();
                skeAnimation.AnimationState.Apply(skeAnimation.Skeleton);
            }
        }

        /// <summary>
        /// 增加一个刀杀怪的动画
        /// </summary>
        /// <param name="killType">杀人的类型</param>
        /// <param name="enemyPos">杀人的位置</param>
        public void PlayAnimationByKill(CharacterType killType, Transform enemyPos)
        {
            Vector3 dir = Vector3.zero;
            float angle = 0f;
            if (enemyPos != null)
            {
                dir = (enemyPos.position - this.transform.position).normalized;
                angle = Quaternion.FromToRotation(Vector3.right, dir).eulerAngles.z;
            }

            if (killType == CharacterType.Knife)
            {
                float snappedAngle = 0;
                // eulerAngles.z is in 0..360. Angles from 90 to 180 are mirrored onto 0..90 (120
                // becomes 60), so left and right targets share the same bands. Above 180 the
                // result is negative (270 becomes -90), matches no band below and leaves snappedAngle
                // at 0.
                angle = angle >= 90 ? 180 - angle : angle;
                float secondAngle = 45;
                float thirdAngle = 80;
                // The band edges are 22.5 and 62.5: an angle of 10 gives 0, 30 gives 45, and 70
                // gives 80.
                if (angle >= 0 && angle <= secondAngle / 2f)
                {
                    snappedAngle = 0;
                }
                if (angle > secondAngle / 2f && angle <= (secondAngle + thirdAngle) / 2f)
                {
                    snappedAngle = secondAngle;
                }
                if (angle > (secondAngle + thirdAngle) / 2f)
                {
                    snappedAngle = thirdAngle;
                }
                OperatePlayerAttack(killType, enemyPos, snappedAngle);
            }

            if (killType == CharacterType.Opponent || killType == CharacterType.Boss)
            {
                OperatePlayerAttack(killType, enemyPos, 0);
            }
        }

        //增加一个刀杀怪的动画
        public void OperatePlayerAttack(CharacterType killType, Transform enemyPos, float angle = 0f)
        {
            int animationId = 0;
            if (killType == CharacterType.Knife)
            {
                if (this.IsChangeDirForKnife(enemyPos))
                {
                    animationId = CustomFunc.leftAnimationList[UnityEngine.Random.Range(0, CustomFunc.leftAnimationList.Count)];
                }
                else
                {
                    animationId = CustomFunc.rightAnimationList[UnityEngine.Random.Range(0, CustomFunc.rightAnimationList.Count)];
                }
            }
            else if (this.IsChangeDir(enemyPos))
            {
                animationId = CustomFunc.leftAnimationList[UnityEngine.Random.Range(0, CustomFunc.leftAnimationList.Count)];
            }
            else
            {
                animationId = CustomFunc.rightAnimationList[UnityEngine.Random.Range(0, CustomFunc.rightAnimationList.Count)];
            }

            int index = UnityEngine.Random.Range(0, 2);
            // For non-Knife kills the suffix is one of two random variants; for Knife kills it is
            // the snapped angle, so id 2 and angle 45 give "attack2_45". Enum.Parse throws if no
            // AnimationState has that exact name.
            string direction = index == 0 ? "0" : "f20";
            string stateStr = "attack" + animationId + "_" + direction;
            if (killType == CharacterType.Knife)
            {
                stateStr = "attack" + animationId + "_" + angle;
            }

            if (killType == CharacterType.Opponent || killType == CharacterType.Boss)
            {
                //播放动画延迟之后发射子弹
                float delayTime = FightSceneManager.instance.animationDelayList[animationId];
                enemyPos.GetComponentInChildren<AnimationBridge>().delayPlayTime = delayTime;

            }
            else
            {
                float delayTime = FightSceneManager.instance.animationDelayList[animationId];
                enemyPos.GetComponentInChildren<KnifeGroundMovement>().delayPlayTime = delayTime;
            }

            AnimationState animaState = (AnimationState)Enum.Parse(typeof(AnimationState), stateStr);

            groundMovement.SetAnimation(animaState);

            // Only animation id 0 turns the character toward the target; other ids play without a
            // turn.
            if (animationId == 0)
            {
                if (killType == CharacterType.Knife)
                {
                    if (IsChangeDirForKnife(enemyPos))
                    {
                        this.SwitchDirection();
                    }
                }
                else
                {
                    if (IsChangeDir(enemyPos))
                    {
                        this.SwitchDirection();
                    }
                }
            }
        }
        /// <summary>
        /// 判断方向是否改变--针对大炮
        /// </summary>
        /// <param name="other">目标点transform</param>
        /// <returns>方向是否改变</returns>
        public bool IsChangeDir(UnityEngine.Transform other)
        {
            return this.transform.localScale.x * other.localScale.x > 0;
        }

        /// <summary>
        /// 判断方向是否改变--针对knife
        /// </summary>
        /// <param name="other">目标点transform</param>
        /// <returns>方向是否改变</returns>
        public bool IsChangeDirForKnife(UnityEngine.Transform other)
        {
            return (other.position.x - this.transform.position.x) * this.transform.localScale.x < 0;
        }
        #endregion
        public virtual bool isSlowTime
        {
            get;
            set;
        }

        #region 构造器
        #endregion

        #region 属性定义
        public virtual Transform Transform { get { return myTransform; } }

        /// <summary>
        /// Reads the active movement's facing, unlike LastFacedDirection, which reads this class's
        /// own field; activeMovement must be set.
        /// </summary>
        public virtual int FacingDirection { get { return activeMovement.FacingDirection; } } //返回当前movement的正面

        /// <summary>
        /// The setter raises ChangeAnimationState before storing, so handlers still see the old
        /// value in animationState; assigning the same value raises nothing.
        /// </summary>
        public virtual AnimationState AnimationState
        {
            get
            {
                return animationState;
            }
            set
            {
                if (value != animationState)
                {
                    OnChangeAnimationState(value, animationState);
                    animationState = value;
                }
            }
        }

        /// <summary>
        /// Coroutine: after 0.1 seconds it writes the backing field directly, so no
        /// ChangeAnimationState event is raised for this change, then sets isFinish.
        /// </summary>
        public IEnumerator Revert(AnimationState state)
        {
            yield return new WaitForSeconds(0.1f);
            animationState = state;
            isFinish = true;
        }

        public virtual Vector2 Velocity { get; set; }

        public virtual Vector2 PreviousVelocity { get; set; }   //之前的速度

        public virtual CharacterState State { get; set; }

        /// <summary>
        /// The getter turns a stored 0 into 1, and other values pass through unchanged.
        /// </summary>
        public virtual int LastFacedDirection
        {
            get
            {
                return currentFacingDirection != 0 ? currentFacingDirection : 1;
            }
            set
            {
                currentFacingDirection = value;
            }
        }

        /// <summary>
        /// Point sideWidth ahead in the last faced direction and sideHeight up: facing -1 with
        /// sideWidth 0.4 puts it 0.4 left of the position.
        /// </summary>
        public virtual Vector3 RightSidesPosition
        {
            get
            {
                return transform.position + new Vector3(LastFacedDirection * sideWidth, sideHeight, 0);
            }
        }

        public virtual bool Grounded { get { return grounded; } }                 //是否在地面

        public virtual int GroundLayer { get; protected set; }

        public virtual float Gravity { get { return customGravity; } }
        public virtual Movement CurrentMovement { get { return activeMovement; } }      //当前的movement

        public virtual float Friction { get; set; }

        /// <summary>
        /// Returns null when no target is set instead of dereferencing it.
        /// </summary>
        public virtual Transform CurrentTargetTransform { get { return currentTarget == null ? null : currentTarget.transform; } }

        public virtual Character CurrentTarget { get { return currentTarget; } }          //当前的目标对象

        public virtual string CharacterId { get; set; }                 //角色的id

        public virtual CharacterType CharacterType { get; set; } //角色类型

        public virtual float DefenceValue { get; set; }                 //角色防御力
        public virtual float AttackValue { get; set; }                  //角色攻击力

        public virtual CharacterData CharacterData { get; set; }          //角色数据

        public virtual AnimationBridge AnimationBridge { get; set; }
        public virtual AnimationBridgeForAnimator AnimationBridgeForAnimator { get; set; }

        public virtual Animator animator { get; set; }

        public virtual int SortingOrder { get; set; }

        #endregion

        /// <summary>
        /// Stored in deadType only inside Kill's AI branch, where AllKill adds the extra sound and
        /// effect.
        /// </summary>
        public enum DeadType
        {
            Normal = 0,
            AllKill = 1,
        }
    }
}
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Keeps the character given to its constructor; both collision methods have empty bodies and
    /// change nothing.
    /// </summary>
    public class BaseCollision
    {
        private bool grounded;                          //是否在地上
        private int groundLayer;
        private Character character;
        public BaseCollision(Character character)
        {
            this.character = character;
        }
        /// <summary>
        /// 脚部的碰撞检测
        /// </summary>
        public void ApplyFeetCollisions(LayerMask layerMask)
        {

        }
        public void ApplySideCollisions(LayerMask layerMask)
        {

        }
    }
}
