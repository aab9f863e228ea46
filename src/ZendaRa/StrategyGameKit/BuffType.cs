namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Kinds of buff.
    /// </summary>
    public enum BuffType
    {
        Cure
    }
}
