namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A raycast that knows the mob it belongs to.
    /// </summary>
    public interface IRaycastColliderWithIMob
    {
        IMob Mob { get; set; }
    }
}
