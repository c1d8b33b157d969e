/*
 * Runs a list of event actions when an event trigger fires, chaining them in order and destroying
 * its own GameObject once every action and the trigger have completed. On Start it subscribes to
 * the trigger and to each action's completion. The trigger then sets up all actions and starts the
 * first one plus any marked Immediately. Each completion starts the next action in the list if
 * that action is not yet running, and optionally removes the finished action.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("VALRITO/Game Event (Reactor)")]
public class GameEvent : GameBehaviour
{
	private static readonly GUILayoutOption[] ButtonLayoutOption = new GUILayoutOption[] { GUILayout.MinWidth(30), GUILayout.MaxWidth(30) };
		
    #region ---------- Member Variables ---------------------	
	[SerializeField]
    private EventTrigger		_trigger		= null;
	[SerializeField]
    private string				_eventName		= string.Empty;
	[SerializeField]
    private List<EventAction>	_actions		= new List<EventAction>();	
    #endregion
    
    #region ---------- Event Declarations  ----------------------
	    public delegate void OnComplete(GameEvent completedEvent);
    	public event OnComplete OnCompleteEvent;	
    #endregion

	#region ---------- Public Properities ---------------------
		public string eventName{ get { return _eventName; } set { _eventName = value; } }
	
    	public EventTrigger trigger	{ get { return _trigger; } set { _trigger = value; } }

    	public List<EventAction> actions { get { return _actions; } private set { _actions = value; } }

    #endregion
    
    #region ---------- Executive Functions ---------------------

	    /// <summary>
	    /// Compares with the == operator, which for Unity objects is UnityEngine.Object's equality,
	    /// not a field comparison.
	    /// </summary>
	    public bool IsEqual(GameEvent rhs)
	    {
	        return this == rhs;
	    }

	    /// <summary>
	    /// Returns true only when every remaining action is in Completion mode; an empty list
	    /// counts as completed.
	    /// </summary>
	    public bool IsActionsCompleted()
	    {
	        foreach (EventAction action in actions)
	        {
	            if (!action.IsEqual(EventAction.ExcutionMode.Completion))
	                return false;
	        }
	        return true;
	    }
	#endregion
		
    #region ---------- GameBehaviour override Functions ---------------------
    	public override void Awake()
    	{
    	    base.Awake();
   		}

   		public override void Start()
   		{
  		    base.Start();
  		   
  		    // Without a trigger or any actions there is nothing to run, so no handlers are
  		    // attached.
  		    if (trigger == null || actions.Count <= 0)                                                                  
				return;

            if( trigger != null )
            {
  		    	// Removing before adding keeps a repeated Start from subscribing the same handler
  		    	// twice.
  		    	trigger.OnTriggerEvent -= this.OnTrigger;  
  		   		trigger.OnTriggerEvent += this.OnTrigger;                                                                             
            }

  		    foreach (EventAction action in actions)                                                                     
  		    {  
				if( action != null )
				{  		   			
					action.OnCompleteEvent -= this.OnCompleteAction;
  		    		action.OnCompleteEvent += this.OnCompleteAction;
				}
  			}
    	}
    	
    	public override void Setup ()
    	{
			base.Setup ();
			
    	}
    	
    	protected override void OnEnable()
    	{
    	    base.OnEnable();

		}

    	protected override void OnDisable()
    	{
    	    base.OnDisable();
    	}

    	protected override void OnDestroy()
    	{
    		base.OnDestroy();
    	}
    
    	public override void SelfDestroyScript ()
    	{
			foreach (EventAction action in actions)
			{
				if( action != null )
					action.SelfDestroyScript();
			}
			
			if( actions != null )
				actions.Clear();
			
			if( trigger != null )
				trigger.SelfDestroyScript();
			
			base.SelfDestroyScript ();
    	}
    	
    	/// <summary>
    	/// Differs from SelfDestroyScript in that each action gets OnSkipEventScript instead of
    	/// SelfDestroyScript, and the base teardown is called directly.
    	/// </summary>
    	public void SkipEventScript()
    	{
			foreach (EventAction action in actions)
			{
				if( action != null )
					action.OnSkipEventScript();
			}

			if( actions != null )
				actions.Clear();
			
			if( trigger != null )
				trigger.SelfDestroyScript();
			
    	    base.SelfDestroyScript();
    	}
	
	   /// <summary>
	   /// Skips only the first action that is a TouchTeamSpawiningAction or ArcadeSpawningAction
	   /// and returns true, leaving the list and trigger untouched; returns false when none is
	   /// found.
	   /// </summary>
	   public bool SkipRaidDungeonEventScript()
	   {
		   foreach (EventAction action in actions)
		   {
			   if( action != null )
			   {
					if( action as TouchTeamSpawiningAction != null )
					{
						action.OnSkipEventScript();
						return true;
					}
					else if( action as ArcadeSpawningAction != null )
					{
						action.OnSkipEventScript();
						return true;	
					}
			   }
		   }
		   
		   return false;
	   }
	
    	private void Update()
    	{

    	}

    #endregion
		
    #region ---------- Event Functions ---------------------
    	/// <summary>
    	/// Every action is set up, but only index 0 and actions marked Immediately start here; the
    	/// rest wait for OnCompleteAction to chain them.
    	/// </summary>
    	protected virtual void OnTrigger(EventTrigger trigger)
    	{            
			for( int i = 0; i < actions.Count; i++)
			{
				actions[i].Setup();
				
				if(i == 0 || actions[i].IsEqual(EventAction.ExcutionMethod.Immediately))
				{
					actions[i].ExecuteAction();
				}
			}

    	}

    	private void OnCompleteAction(EventAction completedAction)
    	{
			// Chains by list position: with actions [A, B, C], A finishing starts B if B is
			// NotRunning, and B finishing starts C. The last index is excluded because it has no
			// successor.
			for( int i = 0; i < actions.Count -1; i++)
			{
				if( actions[i].IsEqual(completedAction) &&
					actions[i+1].IsEqual(EventAction.ExcutionMode.NotRunning))
				{
					actions[i+1].ExecuteAction();
				}
			}

			// Removal happens after the chaining loop so the finished action can still be found by
			// position.
			if( completedAction.IsRemoveDestroy )
			{
				completedAction.enabled = false;
				actions.Remove(completedAction);
			}

			if( OnCompleteEvent == null)
			{
				// The event's GameObject is destroyed only when both all actions and the trigger
				// report completion; listeners, if any, are notified just before.
				if (IsActionsCompleted() && trigger.isCompletedTrigger)
				{
					Destroy(gameObject);
				}
			}
				
			else if ( OnCompleteEvent != null)
			{
				if (IsActionsCompleted() && trigger.isCompletedTrigger)
				{
					OnCompleteEvent(this);
					
					Destroy(gameObject);
				}
			}
    	}
    #endregion

	/// <summary>
	/// Duplicates, by the action's own IsEqual check, are silently ignored.
	/// </summary>
	public void AddAction(EventAction addedAction)
	{		
		foreach (EventAction action in actions)
		{
			if( action.IsEqual(addedAction) )
				return;
		}
		
		actions.Add(addedAction);
	}
    
}
