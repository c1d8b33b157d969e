/*
 * Orders characters by their member index in the attack team that AttackTeamManager reports as
 * played, comparing the indexes in reverse.
 */
using System.Collections.Generic;

namespace PlayerDataSort{
    public class PlayerAttackMemberListType : IComparer<Character>
	{
		public PlayerAttackMemberListType ()
		{
		}
		
		public int Compare(Character lhs, Character rhs)
		{
			int val = CompareValue(lhs, rhs);
			if(val != 0)
				return val;
			
			return 0;
		}
		
		public int CompareValue(Character lhs, Character rhs)
		{
			int attackTeamIndex = AttackTeamManager.instance.playedTeamIndex;
			int lhsAttackTeamIndex = AttackTeamManager.instance.GetMemberIndex(attackTeamIndex, lhs.instanceID);
			int rhsAttackTeamIndex = AttackTeamManager.instance.GetMemberIndex(attackTeamIndex, rhs.instanceID);
	
			// The negation reverses CompareType's order: for indexes 0 and 3 the result is the
			// opposite of CompareValue(0, 3).
			int val = ((-1) * CompareType.CompareValue (lhsAttackTeamIndex, rhsAttackTeamIndex));
			return val;
		}
	}
}
