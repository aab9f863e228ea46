/*
 * Owns every loaded table as a list plus an Id-keyed dictionary, and exposes itself through the
 * static Instance. Init must be called before any of these fields are read; until then they are
 * null. It fills the tables one after another in a fixed order. Tables whose rows keep saved state
 * read or create their save files during this call.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData:MonoBehaviour
{
    public static GameData Instance;

		    public List<AttackData> attackDataList;
    public Dictionary<string, AttackData> attackDataDictionary;
    public List<GlobalData> globalDataList;
    public Dictionary<string, GlobalData> globalDataDictionary;
    public List<IapProduct> iapProductList;
    public Dictionary<string, IapProduct> iapProductDictionary;
    public List<ItemData> itemDataList;
    public Dictionary<string, ItemData> itemDataDictionary;
    public List<MonsterData> monsterDataList;
    public Dictionary<string, MonsterData> monsterDataDictionary;
    public List<Profile> profileList;
    public Dictionary<string, Profile> profileDictionary;
    public List<ProjectileData> projectileDataList;
    public Dictionary<string, ProjectileData> projectileDataDictionary;
    public List<SpecialPropertyData> specialPropertyDataList;
    public Dictionary<string, SpecialPropertyData> specialPropertyDataDictionary;
    public List<StageData> stageDataList;
    public Dictionary<string, StageData> stageDataDictionary;
    public void Init()
    {
        Instance = this;
        				        // Each out argument is the field itself, so the field gets the new
        				        // empty list as soon as the call starts. If a table throws partway
        				        // through, its list field keeps the rows read so far and the
        				        // tables after it are not loaded.
        				        AttackDataManager.GenerateData(out attackDataList, out attackDataDictionary);
        GlobalDataManager.GenerateData(out globalDataList, out globalDataDictionary);
        IapProductManager.GenerateData(out iapProductList, out iapProductDictionary);
        ItemDataManager.GenerateData(out itemDataList, out itemDataDictionary);
        MonsterDataManager.GenerateData(out monsterDataList, out monsterDataDictionary);
        ProfileManager.GenerateData(out profileList, out profileDictionary);
        ProjectileDataManager.GenerateData(out projectileDataList, out projectileDataDictionary);
        SpecialPropertyDataManager.GenerateData(out specialPropertyDataList, out specialPropertyDataDictionary);
        StageDataManager.GenerateData(out stageDataList, out stageDataDictionary);
            }
}
