/// <summary>
/// Two enums: event state codes 0 to 2, and use codes from 1.
/// </summary>
public enum CoinEventStateType
{
    ChangeEvent = 0,
    NotExistEvent = 1,
    ServerError = 2
}
/// <summary>
/// Starts at 1, so 0 names no use.
/// </summary>
public enum CoinEventUseType
{
    CoinEventUseShop = 1,
    CoinEventUseEquipGrade,
    CoinEventUseShopAndEquipGrade
}
