namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Whom a damage box or projectile may hit.
    /// </summary>
    public enum TargetType
    {
        Opponent,
        NearestOpponent,
        Myself,
        Teammate,
        All
    }
}
