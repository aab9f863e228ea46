namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The knife-hit charges left changed to num.
    /// </summary>
    public delegate void KnifeEscapeEvent(int num);
}
