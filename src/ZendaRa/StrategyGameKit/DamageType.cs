namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Kind of damage.
    /// </summary>
    public enum DamageType
    {
        Normal
    }
}
