using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A named list of UI sprites.
    /// </summary>
    [Serializable]
    public class SpriteCollection
    {
        public string name;
        public List<Sprite> spriteList;
    }

    /// <summary>
    /// UI sprites by collection index and sprite index, or by collection name and sprite name.
    /// </summary>
    [Serializable]
    public class SpriteCollectionConfig
    {
        public List<SpriteCollection> uiSpriteCollectionList;
        public Dictionary<string, Dictionary<string, Sprite>> uiSpriteCollectionDictionary;

        /// <summary>
        /// Builds the dictionary from the list.
        /// </summary>
        public void Init()
        {
            uiSpriteCollectionDictionary = new Dictionary<string, Dictionary<string, Sprite>>();
            for (int i = 0; i < uiSpriteCollectionList.Count; i++)
            {
                Dictionary<string, Sprite> spriteDictionary = new Dictionary<string, Sprite>();
                List<Sprite> spriteList = uiSpriteCollectionList[i].spriteList;
                for (int j = 0; j < spriteList.Count; j++)
                {
                    spriteDictionary[spriteList[j].name] = spriteList[j];
                }

                uiSpriteCollectionDictionary[uiSpriteCollectionList[i].name] = spriteDictionary;
            }
        }
    }

    /// <summary>
    /// The framework's data asset, Resources "ZendaRaData". Instance is set by Init.
    /// </summary>
    public class ZendaRaData : ScriptableObject
    {
        public static ZendaRaData Instance;
        public SpriteCollectionConfig spriteCollectionConfig;

        public void Init()
        {
            Instance = this;
            spriteCollectionConfig.Init();
        }
    }
}
