/*
 * Attribute for fields and properties that stores a display label and an int order array; the
 * one-argument constructor leaves order as an empty array.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System;



[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string label;
    public int[] order = new int[0];

    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }


    public EnumLabelAttribute(string label,params int[] order)
    {
        this.label = label;
        this.order = order;
    }

}
