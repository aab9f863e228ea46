/// <summary>
/// What a special property does; the property table writes it as a number.
/// </summary>
public enum SpecialPropertyType
{
    ErrorEscape = 1,
    AddCoin,
    KnifeEcape,
    AddAccumulator,
    Bg,
    SlowKnife,
    TimeSpeedUp,
    NoReverse,
    Music
}
