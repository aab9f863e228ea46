namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Kind of projectile.
    /// </summary>
    public enum ProjectileType
    {
        Normal
    }
}
