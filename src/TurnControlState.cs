/// <summary>
/// Byte enum of eleven Wait and Undo pairs numbered 0 to 21; each Wait state is even and its Undo
/// partner is the next odd value, so for example WaitCampEndTurn is 6 and UndoCampEndTurn 7, and
/// flipping the lowest bit swaps the two.
/// </summary>
public enum TurnControlState : byte
{
	WaitForEndEvent,
	UndoForEndEvent,
	WaitPlayerCampAnhilated,
	UndoPlayerCampAnhilated,
	WaitMemberEndTurnForEvent,
	UndoMemberEndTurnForEvent,
	WaitCampEndTurn,
	UndoCampEndTurn,
	WaitMemberMapObjectActionState,
	UndoWaitMemberMapObjectActionState,
	WaitCampTurnForMapObject,
	UndoCampTurnForMapObject,
	WaitMercenaryTagEvent,
	UndoMercenaryTagEvent,
	WaitDirectingMememberEndTurn,
	UndoDirectingMememberEndTurn,
	WaitWaveCompletionEvent,
	UndoWaveCompletionEvent,
	WaitWaveInitPositionEvent,
	UndoWaveInitPositionEvent,
	WaitAwakeningSkillReaminTurnUIUpdate,
	UndoAwakeningSkillReaminTurnUIUpdate
}
