namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A fighter of the strategy kit: who it is and its numbers.
    /// </summary>
    public interface IStrategy
    {
        string CharacterId { get; set; }
        CharacterType CharacterType { get; set; }
        float Blood { get; set; }
        float AttackValue { get; set; }
        float DefenceValue { get; set; }
    }
}
