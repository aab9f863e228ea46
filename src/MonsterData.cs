/*
 * Loads the monster table into MonsterData rows and indexes them by Id. Most numeric stats are
 * parsed as floats with the invariant culture. AttackId, MoveSpeed and ModelId stay as the table's
 * text, and DropItem is turned into an array by TableUtil.LoadStringArray.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

public class MonsterData : ZendaRaObject
{
    public string Id;
    public string Name;
    public string AttackId;
    public float Health;
    public float Coin;
    public float AttackInitDelay;
    public float AttackLastTime;
    public float DelayTimePerWave;
    /// <summary>
    /// Kept as raw text; nothing here converts it to a number.
    /// </summary>
    public string MoveSpeed;
    public string[] DropItem;
    public string ModelId;
    public MonsterData()
    {
    }
    public MonsterData(string line)
    {
        // Eleven columns are read by position, so a row with fewer than 11 fields throws
        // IndexOutOfRangeException; extra columns are ignored.
        string[] s = line.Split('\t');
        Id = s[0];
        Name = s[1];
        AttackId = s[2];
        Health = float.Parse(s[3], CultureInfo.InvariantCulture);
        Coin = float.Parse(s[4], CultureInfo.InvariantCulture);
        AttackInitDelay = float.Parse(s[5], CultureInfo.InvariantCulture);
        AttackLastTime = float.Parse(s[6], CultureInfo.InvariantCulture);
        DelayTimePerWave = float.Parse(s[7], CultureInfo.InvariantCulture);
        MoveSpeed = s[8];
        DropItem = TableUtil.LoadStringArray(s[9]);
        ModelId = s[10];
    }
}

public class MonsterDataManager
{
    public static void GenerateData(out List<MonsterData> list, out Dictionary<string, MonsterData> dictionary)
    {
        list = new List<MonsterData>();
        dictionary = new Dictionary<string, MonsterData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "MonsterData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                // Only spaces and '\r' are trimmed, so a blank last column, such as a missing
                // ModelId, still yields s[10] as an empty string.
                MonsterData data = new MonsterData(line.Trim(' ', '\r'));
                list.Add(data);
            }
            else
            {
                continue;
            }
        }

        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
