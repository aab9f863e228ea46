using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public static class MyRaycastTypeExtensions
    {
        /// <summary>
        /// Check if enum contains a flag
        /// </summary>
        /// <param name="container">The enum I want to check</param>
        /// <param name="type">Flag to check for</param>
        /// <returns></returns>
        public static bool Contains(this MyRaycastType container, MyRaycastType type)
        {
            // True only when every bit of type is set in container; a type of zero always matches.
            if ((container & type) == type)
                return true;
            return false;
        }
    }
}
