/// <summary>
/// An attack cast by a passive skill (tile, skill, Passive or PassiveNotAttack); its own type
/// tells the battle it is not the member's action.
/// </summary>
public class PassiveAttackState : AttackState
{
}
