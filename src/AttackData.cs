/*
 * Holds one row of the attack table and loads the whole table from a text resource. GenerateData
 * reads the resource, splits it into lines, turns each non-blank line into an AttackData through
 * the line constructor, and then indexes the finished list by Id. The list and the dictionary hold
 * the same objects, so a change made through one is seen through the other.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

public class AttackData : ZendaRaObject
{
    public string Id;
    public string Name;
    public float AttackPower;
    public float Cd;
    public int BulletNum;
    public int BulletNumPerTime;
    public float BulletAngle;
    public float Coin;
    public string BulletName;
    public float BulletPower;
    public float KillPower;
    public int MaxBulletNum;
    public int ProduceBulletNum;
    public string AttackAudio;
    public string ChangeBulletAudio;
    public AttackData()
    {
    }
    /// <summary>
    /// Columns are positional: Id, Name, then the numeric stats in table order. A row with fewer
    /// than 15 tab-separated fields throws IndexOutOfRangeException; numbers are read with a
    /// decimal point whatever the device's locale.
    /// </summary>
    public AttackData(string line)
    {
        // Split keeps empty fields, so "a\t\tb" gives three entries and column positions stay
        // fixed even when a cell is blank.
        string[] s = line.Split('\t');
        Id = s[0];
        Name = s[1];
        AttackPower = float.Parse(s[2], CultureInfo.InvariantCulture);
        Cd = float.Parse(s[3], CultureInfo.InvariantCulture);
        BulletNum = int.Parse(s[4]);
        BulletNumPerTime = int.Parse(s[5]);
        BulletAngle = float.Parse(s[6], CultureInfo.InvariantCulture);
        Coin = float.Parse(s[7], CultureInfo.InvariantCulture);
        BulletName = s[8];
        BulletPower = float.Parse(s[9], CultureInfo.InvariantCulture);
        KillPower = float.Parse(s[10], CultureInfo.InvariantCulture);
        MaxBulletNum = int.Parse(s[11]);
        ProduceBulletNum = int.Parse(s[12]);
        AttackAudio = s[13];
        ChangeBulletAudio = s[14];
    }
}

public class AttackDataManager
{
    public static void GenerateData(out List<AttackData> list, out Dictionary<string, AttackData> dictionary)
    {
        list = new List<AttackData>();
        dictionary = new Dictionary<string, AttackData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "AttackData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        // Resources.Load returns null when no asset exists at this path; content is then null and
        // reading content.text throws NullReferenceException.
        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                // Only spaces and '\r' are trimmed here, unlike the blank check above, so trailing
                // tabs survive: "x\t\r" becomes "x\t", which splits into two fields rather than
                // one.
                AttackData data = new AttackData(line.Trim(' ', '\r'));
                list.Add(data);
            }
            else
            {
                continue;
            }
        }

        // ToDictionary throws ArgumentException if two rows share an Id, so Ids must be unique in
        // the table.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
