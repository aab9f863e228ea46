namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Kinds of character in a fight.
    /// </summary>
    public enum CharacterType
    {
        Player,
        Opponent,
        Boss,
        Knife,
        Ragdoll
    }
}
