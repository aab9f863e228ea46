namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Something a damage box can hit.
    /// </summary>
    public interface IHurtable
    {
        Character Character { get; }
        void Damage(DamageInfo info);
    }
}
