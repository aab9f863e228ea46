/*
 * Loads the stage table and stores each stage's IsAds value in its own protobuf save file under
 * the persistent data folder. The table value is the starting point: an existing save file
 * overrides it, and a missing one is created from it. Each later assignment to IsAds rewrites the
 * file. Coin, Time and InitWeaponIds come only from the table and are never saved.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Google.Protobuf;
using LocalProto;

public class StageData : ZendaRaObject
{
    public string Id;
    public float Coin;
    public float Time;
    private int _IsAds;
    public int IsAds
    {
        get
        {
            return _IsAds;
        }
        set
        {
            _IsAds = value;
            WriteToProtobuf();
        }
    }
    public string[] InitWeaponIds;
    private string filePath;
    public StageData()
    {
    }
    public StageData(string line)
    {
        string[] s = line.Split('\t');
        Id = s[0];
        Coin = float.Parse(s[1], CultureInfo.InvariantCulture);
        Time = float.Parse(s[2], CultureInfo.InvariantCulture);
        // Set through the backing field, so no file is written before filePath is assigned below.
        _IsAds = int.Parse(s[3]);
        InitWeaponIds = TableUtil.LoadStringArray(s[4]);
        // For Id "3" this is <persistentDataPath>/StageData_3; only objects built from a line have
        // a path to save to.
        filePath = Application.persistentDataPath + "/" + "StageData_" + Id;
        if (!File.Exists(filePath))
        {
            WriteToProtobuf();
        }
        else
        {
            ReadFromProtobuf();
        }
    }

    public void ReadFromProtobuf()
    {
        byte[] buffer = File.ReadAllBytes(filePath);
        StageDataLocalPB data = StageDataLocalPB.Parser.ParseFrom(buffer);
        // Only IsAds is restored; a zero value is stored as an absent proto3 field and reads back
        // as 0.
        _IsAds = data.IsAds;
    }

    public void WriteToProtobuf()
    {
        StageDataLocalPB data = new StageDataLocalPB();
        data.IsAds = _IsAds;
        byte[] buffer;
        using (var memoryStream = new MemoryStream())
        {
            data.WriteTo(memoryStream);
            buffer = memoryStream.ToArray();
        }
        File.WriteAllBytes(filePath, buffer);
    }
}

public class StageDataManager
{
    public static void GenerateData(out List<StageData> list, out Dictionary<string, StageData> dictionary)
    {
        list = new List<StageData>();
        dictionary = new Dictionary<string, StageData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "StageData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                StageData data = new StageData(line.Trim(' ', '\r'));
                list.Add(data);
            }
            else
            {
                continue;
            }
        }

        // Duplicate Ids make ToDictionary throw ArgumentException.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
