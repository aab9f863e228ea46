/// <summary>
/// How the player died. PressError is 0: the lose dialog and the fight view read 0 as a wrong press.
/// </summary>
public enum DeadType
{
    PressError = 0,
    Normal,
    MonsterKill,
    KnifeKill
}
