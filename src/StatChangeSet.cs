using System.Collections.Generic;

/// <summary>
/// The record of one stat's changes in a battle (hp): its value at the start and each change with
/// its cause, kept for the battle's snapshot. A caller names the cause of the next change with
/// SetLastChangeCause; the stat's setter commits the change with that cause.
/// </summary>
public class StatChangeSet
{
	public class Change
	{
		/// <summary>
		/// Who caused a change, when, why, by how much, and through which skill and status effect.
		/// </summary>
		public class Cause
		{
			public int turnNo;
			public int causerNumbering;
			public StatChangeCauseKind kind;
			public int param;
			public int skillId;
			public int statusEffectId;
		}

		public HeroStatType statType;
		public int ownerNumbering;
		public int before;
		public int after;
		public Cause cause;
	}

	private int initValue = -1;
	private Change.Cause lastChangeCause;
	private readonly List<Change> changes = new List<Change>();

	public static Change.Cause CreateChangeCause(int turnNo, Character causer, StatChangeCauseKind kind, int param, int skillId = 0, int statusEffectId = 0)
	{
		Change.Cause cause = new Change.Cause();
		cause.turnNo = turnNo;
		cause.causerNumbering = NumberingOf(causer);
		cause.kind = kind;
		cause.param = param;
		cause.skillId = skillId;
		cause.statusEffectId = statusEffectId;
		return cause;
	}

	public void SetInitValue(int value)
	{
		initValue = value;
	}

	public int GetInitValue()
	{
		return initValue;
	}

	public void SetLastChangeCause(Change.Cause cause)
	{
		lastChangeCause = cause;
	}

	public void SetLastChangeCause(int turnNo, Character causer, StatChangeCauseKind kind, int param, int skillId = 0, int statusEffectId = 0)
	{
		lastChangeCause = CreateChangeCause(turnNo, causer, kind, param, skillId, statusEffectId);
	}

	/// <summary>
	/// Records a change of value with the cause last set, which it then uses up; an unchanged
	/// value records nothing.
	/// </summary>
	public void Commit(Character owner, HeroStatType statType, int before, int after)
	{
		if (before == after)
			return;

		Change change = new Change();
		change.statType = statType;
		change.ownerNumbering = NumberingOf(owner);
		change.before = before;
		change.after = after;
		change.cause = lastChangeCause;
		changes.Add(change);

		lastChangeCause = null;
	}

	public List<Change> ToPublicChanges()
	{
		return new List<Change>(changes);
	}

	/// <summary>
	/// Puts back the start value and the changes a snapshot kept (ToPublicChanges, GetInitValue).
	/// </summary>
	public void Restore(List<Change> savedChanges, int savedInitValue)
	{
		initValue = savedInitValue;
		changes.Clear();
		changes.AddRange(savedChanges);
	}

	private static int NumberingOf(Character character)
	{
		return (character != null && character.data != null) ? character.data.numbering : 0;
	}
}
