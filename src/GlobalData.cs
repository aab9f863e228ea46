/*
 * Loads a two-column table of Id and integer TimeDelay into a list of GlobalData and a dictionary
 * keyed by Id.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GlobalData : ZendaRaObject
{
    public string Id;
    public int TimeDelay;
    public GlobalData()
    {
    }
    public GlobalData(string line)
    {
        string[] s = line.Split('\t');
        Id = s[0];
        // int.Parse rejects decimals, so a cell such as "1.5" throws FormatException.
        TimeDelay = int.Parse(s[1]);
    }
}

public class GlobalDataManager
{
    public static void GenerateData(out List<GlobalData> list, out Dictionary<string, GlobalData> dictionary)
    {
        list = new List<GlobalData>();
        dictionary = new Dictionary<string, GlobalData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "GlobalData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                // Unlike most managers here, this passes the fully trimmed line, so tabs at either
                // end are removed before splitting.
                GlobalData data = new GlobalData(newLine);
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
