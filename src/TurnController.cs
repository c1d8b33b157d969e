/*
 * Tracks the reasons that currently pause turn progress as separate boolean flags, each set by a
 * Wait state and cleared by its matching Undo state through SetTurnControl. Member turns stop
 * while any of nine flags is set. Camp turns depend only on the camp flag. Because the flags are
 * plain booleans, not counters, one Undo clears a reason no matter how many Waits set it.
 */
using UnityEngine;

public class TurnController
{
	bool	IsWaitForEndEventDataTurn = false;
	bool	IsStanbyWaitAnhilated = false;
	bool	IsWaitMemeberEndTurn = false;
	bool	IsWaitCampEndTurn = false;
	bool	IsWaitMacenaryTagEvent = false;
	bool	IsWaitMemberEndTurnDirecting = false;
	bool	IsWaitMapObjectAction	= false;
	bool	IsWaitWaveCompletionEvent = false;
	bool	IsWaitWaveInitPositionEvent = false;
	
	/// <summary>
	/// The only flag that is public, so it can be set directly as well as through SetTurnControl.
	/// </summary>
	public bool IsWaitAwakeningSkillReaminTurnUIUpdate = false;
	
	/// <summary>
	/// The camp end-turn flag is not part of this check, so a camp wait does not stop member turns.
	/// </summary>
	public bool IsStopMemberTurn{ get { return IsWaitForEndEventDataTurn || IsStanbyWaitAnhilated || IsWaitMemeberEndTurn || 
				IsWaitMacenaryTagEvent || IsWaitMemberEndTurnDirecting || IsWaitMapObjectAction || IsWaitWaveCompletionEvent ||
				IsWaitWaveInitPositionEvent || IsWaitAwakeningSkillReaminTurnUIUpdate;} }
	
	public bool IsStopCampTurn{ get {return IsWaitCampEndTurn ;} }
	
	public bool IsPlayerCampAnhilated{ get {return IsStanbyWaitAnhilated ;} }
	
	/// <summary>
	/// Inverted on purpose: it is true when no end-event wait is pending.
	/// </summary>
	public bool IsProgressEndEventTurn{ get {return !IsWaitForEndEventDataTurn ;} } 
	
	public bool IsProgressMacenaryTagEvent{ get {return IsWaitMacenaryTagEvent ;} }
	
	public bool IsProgressMapObjctActionEvent{ get { return IsWaitMapObjectAction; } }
	
	/// <summary>
	/// States not listed in the switch leave every flag unchanged.
	/// </summary>
	public void SetTurnControl(TurnControlState state )
	{
		switch(state)
		{
		case TurnControlState.WaitForEndEvent :
			IsWaitForEndEventDataTurn = true;
			break;
		
		case TurnControlState.UndoForEndEvent :
			IsWaitForEndEventDataTurn = false;
			break;
		
		case TurnControlState.WaitPlayerCampAnhilated :
			IsStanbyWaitAnhilated = true;
			break;
			
		case TurnControlState.UndoPlayerCampAnhilated :
			IsStanbyWaitAnhilated = false;
			break;
			
		// Both camp states share one flag, so undoing either one also clears a wait set by the
		// other.
		case TurnControlState.WaitCampEndTurn :
		case TurnControlState.WaitCampTurnForMapObject :
			IsWaitCampEndTurn = true;
			break;
			
		case TurnControlState.UndoCampEndTurn :
		case TurnControlState.UndoCampTurnForMapObject :
			IsWaitCampEndTurn = false;
			break;
			
		case TurnControlState.WaitMemberEndTurnForEvent :
			IsWaitMemeberEndTurn = true;
			break;
			
		case TurnControlState.UndoMemberEndTurnForEvent :
			IsWaitMemeberEndTurn = false;
			break;
			
		case TurnControlState.WaitDirectingMememberEndTurn :
			IsWaitMemberEndTurnDirecting = true;
			break;
			
		case TurnControlState.UndoDirectingMememberEndTurn :
			IsWaitMemberEndTurnDirecting = false;
			break;
			
		case TurnControlState.WaitMercenaryTagEvent :
			IsWaitMacenaryTagEvent = true;
			break;
			
		case TurnControlState.UndoMercenaryTagEvent :
			IsWaitMacenaryTagEvent = false;
			break;
			
		case TurnControlState.WaitMemberMapObjectActionState :
			IsWaitMapObjectAction = true;
			break;
			
		case TurnControlState.UndoWaitMemberMapObjectActionState :
			IsWaitMapObjectAction = false;
			break;
			
		case TurnControlState.WaitWaveCompletionEvent :
			IsWaitWaveCompletionEvent = true;
			break;
			
		case TurnControlState.UndoWaveCompletionEvent : 
			IsWaitWaveCompletionEvent = false;
			break;
			
		case TurnControlState.WaitWaveInitPositionEvent :
			IsWaitWaveInitPositionEvent	= true;
			break;
			
		case TurnControlState.UndoWaveInitPositionEvent :
			IsWaitWaveInitPositionEvent = false;
			break;
			
		case TurnControlState.WaitAwakeningSkillReaminTurnUIUpdate :
			IsWaitAwakeningSkillReaminTurnUIUpdate = true;
			break;
		
		case TurnControlState.UndoAwakeningSkillReaminTurnUIUpdate :
			IsWaitAwakeningSkillReaminTurnUIUpdate = false;
			break;
		}
	}
}
