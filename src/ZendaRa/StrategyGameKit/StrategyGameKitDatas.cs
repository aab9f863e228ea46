/*
 * Defines the serializable records for projectiles, damage boxes, buffs, character merging and
 * characters, and the configs that index them by id. StrategyGameData is a ScriptableObject whose
 * Init sets the static Instance and then initializes the profile, the character config and the
 * attack config in that order. The dictionaries are built from the lists during Init, so lookups
 * only work after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    #region Data


    /// <summary>
    /// Projectile definition looked up by id through AttackDataConfig. The attack values are hidden
    /// in the inspector but, being public, are still serialized.
    /// </summary>
    [Serializable]
    public class ProjectileData
    {
        public string id;

        [UnityEngine.HideInInspector]
        public float attackValue;
        [UnityEngine.HideInInspector]
        public float attackValue2;

        public ProjectileType projectileType;

        public TargetType targetType;

        public ProjectileRotateType projectileRotateType;

        public PassThroughType passThroughType;

        public UnityEngine.Vector3 colliderStartOffset;

        public BoxType boxType;

        public UnityEngine.Vector2 boxSize;

        public float lauchAngle;
        public UnityEngine.Vector3 particleStartOffset;

        public float delayTime;
        public float distance;

        public float speed;
        public float parentShiftTime;
        public float parentShift;
        public string resourcePath;

        public string damageBoxs;

        public string toneName;

        public string launchEffectId;

        public int maxPassiveNum;
    }

    /// <summary>
    /// Damage box settings keyed by id in AttackDataConfig. CharacterHurtBox reads targetShift,
    /// targetShiftTime and targetEffectId from it to push the hit character and play the hit
    /// effect.
    /// </summary>
    [Serializable]
    public class DamageBoxData
    {
        public string id;
        public float damageRate;
        public TargetType targetType;
        public BoxType boxType;
        public UnityEngine.Vector3 offset;
        public UnityEngine.Vector2 boxSize;

        public string effectId;
        public float effectDelayTime;
        public float delayTime;
        public float duration;
        //自己被击退
        public float parentShiftTime;
        public float parentShift;

        //敌人系列参数
        public bool canBlastUp;
        public float blastUpHeigh;
        public float targetShiftTime;
        /// <summary>
        /// A value of zero or less makes CharacterHurtBox skip the push.
        /// </summary>
        public float targetShift;
        public float targetHoldDuration;
        public string targetEffectId;
        public string buffId;
        public string toneName;
        public int restoreEnergy;
    }

    [Serializable]
    public class BuffData
    {
        public string id;
        public BuffType buffType;
        public float value;
        public float duration;
        public float interval;
        public string effectId;
        public int skillLevel;
    }

    /// <summary>
    /// Kept only as a plain list on StrategyGameData with no dictionary, so finding an entry means
    /// scanning it.
    /// </summary>
    [Serializable]
    public class CharacterComposeData
    {
        public string characterId;
        public string characterCompose1;
        public string characterCompose2;
        public int gold;
        public float successRate;
        public int successNeedGold;
    }

    [Serializable]
    public class CharacterData
    {
        [UnityEngine.SerializeField]
        private float maxBlood;

        /// <summary>
        /// The setter calls WriteToProtobuf; SetMaxBlood below writes the same field without that
        /// call, and the attack and defence pairs follow the same pattern.
        /// </summary>
        public float MaxBlood
        {
            get
            {
                return maxBlood;
            }
            set
            {
                maxBlood = value;
                WriteToProtobuf();
            }
        }

        public void SetMaxBlood(float blood) {
            maxBlood = blood;
        }
        public float bloodStars;

        [UnityEngine.SerializeField]
        private float attackValue;

        public float AttackValue
        {
            get
            {
                return attackValue;
            }
            set
            {
                attackValue = value;
                WriteToProtobuf();
            }
        }

        public void SetAttackValue(float value) {
            attackValue = value;
        }

        public float attackStars;

        /// <summary>
        /// Starts at 1, while the other stats default to 0, unless a serialized value overrides it.
        /// </summary>
        [UnityEngine.SerializeField]
        private float defenceValue = 1;

        public float DefenceValue
        {
            get
            {
                return defenceValue;
            }
            set
            {
                defenceValue = value;
                WriteToProtobuf();
            }
        }

        public void SetDefenceValue(float value) {
            defenceValue = value;
        }

        public string id;
        public string modelId;

        public string attacks;

        public string resourcePath;

        public float attackRange;

        public string icon;

        public int gold;

        public float speed;

        public float crit;

        public string name;

        public string destription;

        public string specialDescription;

        public int quality;

        public string deathEffeckId;

        /// <summary>
        /// Copies the stats through their backing fields, so no setter runs and WriteToProtobuf is
        /// not called.
        /// </summary>
        public void Clone(CharacterData source)
        {
            id = source.id;
            modelId = source.modelId;
            attacks = source.attacks;
            maxBlood = source.maxBlood;
            bloodStars = source.bloodStars;
            attackValue = source.attackValue;
            attackStars = source.attackStars;
            defenceValue = source.defenceValue;
            resourcePath = source.resourcePath;
            attackRange = source.attackRange;
            icon = source.icon;
            gold = source.gold;
            speed = source.speed;
            crit = source.crit;
            name = source.name;
            specialDescription = source.specialDescription;
            destription = source.destription;
            quality = source.quality;
            deathEffeckId = source.deathEffeckId;
        }

        public void ReadFromProtobuf()
        {
        }

        public void WriteToProtobuf()
        {
        }
    }
    [Serializable]
    public class CharacterDataConfig
    {
        /// <summary>
        /// Number of quality buckets, so every quality must lie in 0..3 or Init throws when it
        /// indexes characterQualityList.
        /// </summary>
        private const int MAX_QUALITY_LENGTH = 4;
        /// <summary>
        /// 游戏中根据character的编号进行对应管理
        /// </summary>
        [UnityEngine.HideInInspector]
        public Dictionary<string, CharacterData> characterDataDictionary;

        [UnityEngine.HideInInspector]
        public Dictionary<string, CharacterData> opponentDataDictionary;

        /// <summary>
        /// 礼包卡等地方用到,包含了敌人.
        /// </summary>
        public List<CharacterData> characterDataModelList;

        /// <summary>
        /// 礼包卡等地方用到,包含了敌人.
        /// </summary>
        public Dictionary<string, CharacterData> characterDataModelDictionary;


        public List<List<string>> characterQualityList;


        public void Init() {
            // ToDictionary throws on a duplicate or null modelId, so every model entry needs a
            // distinct, non-null modelId; a null list also throws here.
            characterDataModelDictionary = characterDataModelList.ToDictionary(cd => cd.modelId, cd => cd);
            // Built from the same list with the same key, so it holds the same entries as
            // characterDataModelDictionary in a separate dictionary object.
            opponentDataDictionary = characterDataModelList.ToDictionary(cd => cd.modelId, cd => cd);
            // Starts empty, and nothing in Init fills it.
            characterDataDictionary = new Dictionary<string, CharacterData>();
            // Rebuilt on every call, so running Init twice does not duplicate the buckets.
            characterQualityList = new List<List<string>>();
            for (int i = 0; i < MAX_QUALITY_LENGTH; i++)
            {
                characterQualityList.Add(new List<string>());
            }
            for (int i = 0, imax = characterDataModelList.Count; i < imax; i++)
            {
                var cd = characterDataModelList[i];
                // Buckets each model id by quality: a character with quality 2 is added to
                // characterQualityList[2].
                characterQualityList[cd.quality].Add(cd.modelId);
            }
        }

    }
    /// <summary>
    /// Init builds the three dictionaries from their lists, keyed by id.
    /// </summary>
    [Serializable]
    public class AttackDataConfig
    {
        /// <summary>
        /// 这些数据为静态数据，即伤害范围，特效显示，延迟时间等
        /// 运行时用的是动作中的AttackData(GameAttackData).
        /// </summary>
        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;

        /// <summary>
        /// 伤害区域数据
        /// </summary>
        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

        /// <summary>
        /// buff数据
        /// </summary>
        public List<BuffData> buffDataList;
        public Dictionary<string, BuffData> buffDataDictionary;

        /// <summary>
        /// A null list, or a duplicate or null id in any list, throws here.
        /// </summary>
        public void Init() {
            projectileDataDictionary = projectileDataList.ToDictionary(d => d.id, d => d);
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(d => d.id, d => d);
            buffDataDictionary = buffDataList.ToDictionary(d => d.id, d => d);
        }
    }

    #endregion

    public class StrategyGameData : UnityEngine.ScriptableObject
    {
        /// <summary>
        /// Instance is assigned before the configs initialize, so it is already set even if a later
        /// step throws. Each step runs only if the previous one succeeded.
        /// </summary>
        public void Init() {
            Instance = this;
            profile.Init();
            characterDataConfig.Init();
            attackDataConfig.Init();
        }

        /// <summary>
        /// Static and set only by Init, so it stays null until an asset has been initialized, and
        /// the last asset initialized replaces any earlier one.
        /// </summary>
        public static StrategyGameData Instance;
        public StrategyGameProfile profile;
        public CharacterDataConfig characterDataConfig;
        public AttackDataConfig attackDataConfig;
        public List<CharacterComposeData> characterComposeDataList;

    }
}
