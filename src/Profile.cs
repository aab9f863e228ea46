/*
 * Holds the player profile rows and keeps every field in a protobuf save file per profile. The
 * table row supplies starting values. The constructor then either writes them to a new file or, if
 * the file exists, replaces all seven fields with the saved ones. Each property setter stores its
 * value and rewrites the whole record, so setting Gold and then AdsCount writes the file twice.
 * ProfileManager builds the list and an Id-keyed dictionary from these rows.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Google.Protobuf;
using LocalProto;

public class Profile : ZendaRaObject
{
    /// <summary>
    /// The constructor and ReadFromProtobuf write backing fields directly, so loading never
    /// triggers a write.
    /// </summary>
    private string _Id;
    public string Id
    {
        get
        {
            return _Id;
        }
        set
        {
            _Id = value;
            // filePath was fixed from the Id at construction, so a new Id is saved into the same
            // file, not one named after the new Id.
            WriteToProtobuf();
        }
    }
    private string _WeaponId;
    public string WeaponId
    {
        get
        {
            return _WeaponId;
        }
        set
        {
            _WeaponId = value;
            WriteToProtobuf();
        }
    }
    private string _CharacterId;
    public string CharacterId
    {
        get
        {
            return _CharacterId;
        }
        set
        {
            _CharacterId = value;
            WriteToProtobuf();
        }
    }
    private int _Gold;
    public int Gold
    {
        get
        {
            return _Gold;
        }
        set
        {
            _Gold = value;
            WriteToProtobuf();
        }
    }
    private int _AdsCount;
    public int AdsCount
    {
        get
        {
            return _AdsCount;
        }
        set
        {
            _AdsCount = value;
            WriteToProtobuf();
        }
    }
    private string _MaxSceneId;
    public string MaxSceneId
    {
        get
        {
            return _MaxSceneId;
        }
        set
        {
            _MaxSceneId = value;
            WriteToProtobuf();
        }
    }
    private int _EndlessMaxKillNum;
    public int EndlessMaxKillNum
    {
        get
        {
            return _EndlessMaxKillNum;
        }
        set
        {
            _EndlessMaxKillNum = value;
            WriteToProtobuf();
        }
    }
    private string filePath;
    public Profile()
    {
    }
    public Profile(string line)
    {
        string[] s = line.Split('\t');
        _Id = s[0];
        _WeaponId = s[1];
        _CharacterId = s[2];
        _Gold = int.Parse(s[3]);
        _AdsCount = int.Parse(s[4]);
        _MaxSceneId = s[5];
        _EndlessMaxKillNum = int.Parse(s[6]);
        // Must be set before WriteToProtobuf runs; for Id "p1" it is
        // <persistentDataPath>/Profile_p1.
        filePath = Application.persistentDataPath + "/" + "Profile_" + Id;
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
        ProfileLocalPB data = ProfileLocalPB.Parser.ParseFrom(buffer);
        // The saved Id replaces the table Id too, and ProfileManager uses this value as the
        // dictionary key.
        _Id = data.Id;
        _WeaponId = data.WeaponId;
        _CharacterId = data.CharacterId;
        _Gold = data.Gold;
        _AdsCount = data.AdsCount;
        _MaxSceneId = data.MaxSceneId;
        _EndlessMaxKillNum = data.EndlessMaxKillNum;
    }

    /// <summary>
    /// Builds a fresh message from all seven backing fields and overwrites the file with its bytes,
    /// so the file always holds the complete current record.
    /// </summary>
    public void WriteToProtobuf()
    {
        ProfileLocalPB data = new ProfileLocalPB();
        data.Id = _Id;
        data.WeaponId = _WeaponId;
        data.CharacterId = _CharacterId;
        data.Gold = _Gold;
        data.AdsCount = _AdsCount;
        data.MaxSceneId = _MaxSceneId;
        data.EndlessMaxKillNum = _EndlessMaxKillNum;
        byte[] buffer;
        using (var memoryStream = new MemoryStream())
        {
            data.WriteTo(memoryStream);
            buffer = memoryStream.ToArray();
        }
        File.WriteAllBytes(filePath, buffer);
    }
}

public class ProfileManager
{
    public static void GenerateData(out List<Profile> list, out Dictionary<string, Profile> dictionary)
    {
        list = new List<Profile>();
        dictionary = new Dictionary<string, Profile>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "Profile";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                // The fully trimmed line is passed, so tabs at either end are dropped before
                // splitting.
                Profile data = new Profile(newLine);
                list.Add(data);
            }
            else
            {
                continue;
            }
        }

        // Keys come from Id after any saved file was read; two profiles with the same saved Id
        // make ToDictionary throw ArgumentException.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
