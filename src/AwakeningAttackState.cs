/// <summary>
/// The attack of an awakened member's skill (tile).
/// </summary>
public class AwakeningAttackState : AttackState
{
}
