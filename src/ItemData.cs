/*
 * Loads the item table and keeps each item's unlock flag in a small protobuf file of its own under
 * the app's persistent data folder. The table supplies the starting flag. When an item's file
 * already exists, its saved flag replaces the table value; otherwise the file is created from the
 * table value. After that, every assignment to IsUnlock rewrites the file at once.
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

public class ItemData : ZendaRaObject
{
    public string Id;
    public string Name;
    public ItemType ItemObjectType;
    private bool _IsUnlock;
    public bool IsUnlock
    {
        get
        {
            return _IsUnlock;
        }
        set
        {
            _IsUnlock = value;
            // Writes even when the value did not change, so each assignment costs one file write.
            WriteToProtobuf();
        }
    }
    public int Coin;
    public string SpecialPropertyId;
    public string Remark;
    public string Skin;
    /// <summary>
    /// Set only by the line constructor; objects built without a table line have no file path.
    /// </summary>
    private string filePath;
    public ItemData()
    {
    }
    public ItemData(string line)
    {
        string[] s = line.Split('\t');
        Id = s[0];
        Name = s[1];
        ItemObjectType = (ItemType)(int)float.Parse(s[2], CultureInfo.InvariantCulture);
        // Only the exact text "0" gives false; "1", "false" or any other text gives true.
        _IsUnlock = s[3] == "0" ? false : true;
        Coin = int.Parse(s[4]);
        SpecialPropertyId = s[5];
        Remark = s[6];
        Skin = s[7];
        // For Id "7" this is <persistentDataPath>/ItemData_7, so each Id gets its own file.
        filePath = Application.persistentDataPath + "/" + "ItemData_" + Id;
        // The backing field was set directly above, so nothing was written before filePath
        // existed. Here the save either gets created or overrides the table value.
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
        ItemDataLocalPB data = ItemDataLocalPB.Parser.ParseFrom(buffer);
        // Under proto3 a false flag is stored as an absent field, which parses back as false.
        _IsUnlock = data.IsUnlock;
    }

    public void WriteToProtobuf()
    {
        ItemDataLocalPB data = new ItemDataLocalPB();
        data.IsUnlock = _IsUnlock;
        byte[] buffer;
        using (var memoryStream = new MemoryStream())
        {
            data.WriteTo(memoryStream);
            buffer = memoryStream.ToArray();
        }
        File.WriteAllBytes(filePath, buffer);
    }
}

public class ItemDataManager
{
    public static void GenerateData(out List<ItemData> list, out Dictionary<string, ItemData> dictionary)
    {
        list = new List<ItemData>();
        dictionary = new Dictionary<string, ItemData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "ItemData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                ItemData data = new ItemData(line.Trim(' ', '\r'));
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
