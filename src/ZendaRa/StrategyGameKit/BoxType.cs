namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Shape of a damage box or projectile collider.
    /// </summary>
    public enum BoxType
    {
        Square,
        Circle
    }
}
