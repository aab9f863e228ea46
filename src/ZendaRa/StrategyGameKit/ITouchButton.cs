namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An on-screen button that reports its pressed state.
    /// </summary>
    public interface ITouchButton
    {
        ButtonState ButtonState { get; set; }
    }
}
