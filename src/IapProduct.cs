/*
 * Reads the purchase-product table into IapProduct rows and indexes them by Id. Each row carries a
 * key string, a float price, a price label, an object type and an object id. The object type is
 * read from the table and returned through the overridden ObjectType property of ZendaRaObject.
 */
using ZendaRa;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

public class IapProduct : ZendaRaObject
{
    public string Id;
    public string IapKey;
    public float Price;
    public string PriceTag;
    /// <summary>
    /// Stays at the enum's default value for objects built with the parameterless constructor.
    /// </summary>
    private ZendaRaObjectType _ObjectType;
    public override ZendaRaObjectType ObjectType
    {
        get
        {
            return _ObjectType;
        }
    }
    public string ObjectId;
    public IapProduct()
    {
    }
    public IapProduct(string line)
    {
        string[] s = line.Split('\t');
        Id = s[0];
        IapKey = s[1];
        Price = float.Parse(s[2], CultureInfo.InvariantCulture);
        PriceTag = s[3];
        // The cell is read as a float and truncated, so "3.0" and "3.9" both become enum value 3.
        _ObjectType = (ZendaRaObjectType)(int)float.Parse(s[4], CultureInfo.InvariantCulture);
        ObjectId = s[5];
    }

}

public class IapProductManager
{
    public static void GenerateData(out List<IapProduct> list, out Dictionary<string, IapProduct> dictionary)
    {
        list = new List<IapProduct>();
        dictionary = new Dictionary<string, IapProduct>();

        string tableDataPath = PathUtil.GetTableDataPath();
        string fileName = "IapProduct";
        string path = string.Format("{0}{1}", tableDataPath, fileName);

        TextAsset content = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        string str = content.text;
        string[] lines = str.Split('\n');

        foreach (string line in lines)
        {
            string newLine = line.Trim();
            if (newLine.Length > 0)
            {
                IapProduct data = new IapProduct(line.Trim(' ', '\r'));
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
