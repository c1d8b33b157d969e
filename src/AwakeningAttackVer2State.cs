/// <summary>
/// The attack of an awakened member's second-version skill (tile).
/// </summary>
public class AwakeningAttackVer2State : AttackState
{
}
