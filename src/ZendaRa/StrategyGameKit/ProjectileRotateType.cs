namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// How a projectile turns in flight.
    /// </summary>
    public enum ProjectileRotateType
    {
        None
    }
}
