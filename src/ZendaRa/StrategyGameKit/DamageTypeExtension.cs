/*
 * Adds an AsString method to DamageType that returns the enum member's name.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public static class DamageTypeExtension
    {
        public static string AsString(this DamageType type)
        {
            return type.ToString();
        }
    }
}
