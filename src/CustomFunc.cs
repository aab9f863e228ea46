using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Rules of the fight shared by its classes: matching presses to prompts, the player's item
/// properties, the knife's arc and the attack animations to pick from.
/// </summary>
public static class CustomFunc
{
    /// <summary>
    /// Attack animation ids to pick from when the target is behind the player (attack0 turns it round).
    /// </summary>
    public static List<int> leftAnimationList = new List<int>() { 0, 1, 2, 3, 4, 5 };

    /// <summary>
    /// Attack animation ids to pick from when the player faces the target.
    /// </summary>
    public static List<int> rightAnimationList = new List<int>() { 0, 1, 2, 3, 4, 5 };

    /// <summary>
    /// True when dir answers the prompt: a green prompt wants its own direction, a red (reversed)
    /// one the opposite, two 90 degree steps away.
    /// </summary>
    public static bool JudgeKey(PressInfo pressInfo, PressDir dir)
    {
        PressDir want = pressInfo.isReverse ? (PressDir)(((int)pressInfo.pressDir + 2) % 4) : pressInfo.pressDir;
        return want == dir;
    }

    /// <summary>
    /// Index of the living character whose prompt dir answers, the one that has waited longest to
    /// attack when several do; -1 when none.
    /// </summary>
    public static int JudgeKeys(List<Character> list, PressDir dir)
    {
        int index = -1;
        for (int i = 0; i < list.Count; i++)
        {
            Character character = list[i];
            if (character == null || character.Blood <= 0 || !JudgeKey(new PressInfo(character.pressDir, character.isReverse), dir))
                continue;
            if (index < 0 || character.delayAttackTimer > list[index].delayAttackTimer)
                index = i;
        }
        return index;
    }

    /// <summary>
    /// The special properties of profile "0"'s weapon and character items; null where an item has none.
    /// </summary>
    public static void CheckSpecial(out SpecialPropertyData weapon, out SpecialPropertyData character)
    {
        Profile profile = GameData.Instance.profileDictionary["0"];
        weapon = GetSpecial(profile.WeaponId);
        character = GetSpecial(profile.CharacterId);
    }

    static SpecialPropertyData GetSpecial(string itemId)
    {
        SpecialPropertyData data;
        GameData.Instance.specialPropertyDataDictionary.TryGetValue(GameData.Instance.itemDataDictionary[itemId].SpecialPropertyId, out data);
        return data;
    }

    public static float GetFloat(SpecialPropertyData data)
    {
        return data.GetFloat();
    }

    /// <summary>
    /// The x speed that lands an arc thrown from start with vertical speed ySpeed under gravity
    /// (below zero) on end: the time is when the height reaches end.y on the way down.
    /// </summary>
    public static float CalculateParabolaX(Vector3 start, Vector3 end, float ySpeed, float gravity)
    {
        float time = (-ySpeed - Mathf.Sqrt(ySpeed * ySpeed - 2 * gravity * (start.y - end.y))) / gravity;
        return (end.x - start.x) / time;
    }
}
