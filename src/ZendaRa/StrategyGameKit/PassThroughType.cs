namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Whether a projectile stops at its first hit or passes through.
    /// </summary>
    public enum PassThroughType
    {
        NotPass,
        DamagePass
    }
}
