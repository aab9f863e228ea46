namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// State of an opponent's AI.
    /// </summary>
    public enum AIState
    {
        Idle
    }
}
