/// <summary>
/// Byte-backed creature groups, each value explicit from None 0 to Monster2nd 5.
/// </summary>
public enum CreatureGroupType : byte
{
    None = 0,
    Player = 1,
    Monster = 2,
    PlayerOther = 3,
    MonsterOther = 4,
    Monster2nd = 5
}
