/// <summary>
/// Inherits all behavior from MonsterFirstTurnManager without adding any members.
/// </summary>
public class MonsterFirstTurnManager_CN : MonsterFirstTurnManager {
}
