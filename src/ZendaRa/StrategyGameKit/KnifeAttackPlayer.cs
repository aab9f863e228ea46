namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A knife stuck in the player.
    /// </summary>
    public delegate void KnifeAttackPlayer();
}
