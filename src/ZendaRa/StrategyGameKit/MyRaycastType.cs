namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Where a raycast sits on a character, as flags.
    /// </summary>
    [System.Flags]
    public enum MyRaycastType
    {
        FOOT = 1,
        SIDE_LEFT = 2,
        SIDE_RIGHT = 4
    }
}
