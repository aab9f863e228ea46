/*
 * Loads a two-column table of Id and Name into ProjectileData rows, kept both as a list in file
 * order and as a dictionary keyed by Id.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ProjectileData : ZendaRaObject
{
    public string Id;
    public string Name;
    public ProjectileData()
    {
    }
    public ProjectileData(string line)
    {
        // Columns after the second are ignored; a row with no tab has no Name column and throws
        // IndexOutOfRangeException.
        string[] s = line.Split('\t');
        Id = s[0];
        Name = s[1];
    }
}

public class ProjectileDataManager
{
    public static void GenerateData(out List<ProjectileData> list, out Dictionary<string, ProjectileData> dictionary)
    {
        list = new List<ProjectileData>();
        dictionary = new Dictionary<string, ProjectileData>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "ProjectileData";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                // Blank and whitespace-only lines were skipped above, so every line that reaches
                // here has at least one visible character.
                ProjectileData data = new ProjectileData(line.Trim(' ', '\r'));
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
