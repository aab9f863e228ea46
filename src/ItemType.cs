/// <summary>
/// Kind of item; the item table writes it as a number.
/// </summary>
public enum ItemType
{
    Weapon,
    Character
}
