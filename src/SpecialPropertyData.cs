/*
 * Loads a table of named properties and indexes them by Id; each property has an enum type and a
 * value kept as text. The value is converted only when GetFloat or GetInt is called. A row whose
 * value is not a number therefore loads fine and fails only when read as one.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

public class SpecialPropertyData : ZendaRaObject
{
    public string Id;
    public string Name;
    public SpecialPropertyType Type;
    public string Value;
    public SpecialPropertyData()
    {
    }
    public SpecialPropertyData(string line)
    {
        string[] s = line.Split('\t');
        Id = s[0];
        Name = s[1];
        // The cell is read as a float and truncated, so "2.0" gives enum value 2.
        Type = (SpecialPropertyType)(int)float.Parse(s[2], CultureInfo.InvariantCulture);
        Value = s[3];
    }

    /// <summary>
    /// Value as a number; GetInt drops the fraction, so "3.0" gives 3.
    /// </summary>
    public int GetInt()
    {
        return (int)GetFloat();
    }

    /// <summary>
    /// Parses Value on every call with the invariant culture, so "1.5" gives 1.5 on any locale;
    /// non-numeric text throws FormatException.
    /// </summary>
    public float GetFloat()
    {
        return float.Parse(Value, CultureInfo.InvariantCulture);
    }
}

public class SpecialPropertyDataManager
{
    public static void GenerateData(out List<SpecialPropertyData> list, out Dictionary<string, SpecialPropertyData> dictionary)
    {
        list = new List<SpecialPropertyData>();
        dictionary = new Dictionary<string, SpecialPropertyData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "SpecialPropertyData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                SpecialPropertyData data = new SpecialPropertyData(line.Trim(' ', '\r'));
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
