namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Side an enemy comes from.
    /// </summary>
    public enum EnemyDirection
    {
        Left,
        Right
    }
}
