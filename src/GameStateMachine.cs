using System.Collections.Generic;

/// <summary>
/// A character's queue of states. The front state runs: it is started on the first update after
/// it reaches the front and then updated each frame until it calls Exit, which takes it off the
/// queue. Each push makes a new state, gives it its owner and exit handler (an attack also its battle
/// info), and wakes it with the parameters at once; a state that is cut short by ExecuteState is
/// destroyed without exiting.
/// </summary>
public class GameStateMachine : IDataContainer
{
	private readonly Character owner;
	private readonly List<GameState> queue = new List<GameState>();
	private GameState prevState;

	public GameStateMachine(Character owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// The running state, or null when the queue is empty.
	/// </summary>
	public GameState state
	{
		get { return queue.Count > 0 ? queue[0] : null; }
	}

	public int count
	{
		get { return queue.Count; }
	}

	public GameState TopState()
	{
		return state;
	}

	#region queue

	/// <summary>
	/// Drops every queued state and runs T at once.
	/// </summary>
	public T ExecuteState<T>() where T : GameState, new()
	{
		return ExecuteState<T>((GameState.OnExitHandler)null);
	}

	public T ExecuteState<T>(object parameter, params object[] moreParameters) where T : GameState, new()
	{
		return ExecuteState<T>((GameState.OnExitHandler)null, Join(parameter, moreParameters));
	}

	public T ExecuteState<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		Clear();
		T newState = Create<T>(handler, parameters);
		queue.Add(newState);
		StartFront();
		return newState;
	}

	public T PushToBack<T>() where T : GameState, new()
	{
		return PushToBack<T>((GameState.OnExitHandler)null);
	}

	public T PushToBack<T>(object parameter, params object[] moreParameters) where T : GameState, new()
	{
		return PushToBack<T>((GameState.OnExitHandler)null, Join(parameter, moreParameters));
	}

	public T PushToBack<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		T newState = Create<T>(handler, parameters);
		queue.Add(newState);
		return newState;
	}

	/// <summary>
	/// Queues T right after the running state.
	/// </summary>
	public T PushAsNext<T>() where T : GameState, new()
	{
		return PushAsNext<T>((GameState.OnExitHandler)null);
	}

	public T PushAsNext<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		T newState = Create<T>(handler, parameters);
		queue.Insert(NextIndex(), newState);
		return newState;
	}

	/// <summary>
	/// As PushAsNext, unless a T is already queued.
	/// </summary>
	public T PushAsNextWithoutSameState<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		if (HasState<T>())
			return null;

		return PushAsNext<T>(handler, parameters);
	}

	public T PushAsNextWithoutSameState<T>() where T : GameState, new()
	{
		return PushAsNextWithoutSameState<T>((GameState.OnExitHandler)null);
	}

	/// <summary>
	/// As PushAsNextWithoutSameState, but after the attack states queued behind the running one,
	/// so a counter or passive attack in progress plays out first.
	/// </summary>
	public T PushAsNextAttackStateWithoutSameState<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		if (HasState<T>())
			return null;

		int index = NextIndex();
		while (index < queue.Count && queue[index].IsAttackType())
			index++;

		T newState = Create<T>(handler, parameters);
		queue.Insert(index, newState);
		return newState;
	}

	/// <summary>
	/// Removes every queued T but the running state, then queues a new T before the last state.
	/// </summary>
	public T PushAsPreEndWithRemoval<T>(GameState.OnExitHandler handler, params object[] parameters) where T : GameState, new()
	{
		for (int i = queue.Count - 1; i >= 1; i--)
		{
			if (queue[i].IsEqualType(typeof(T)))
			{
				queue[i].OnDestroy();
				queue.RemoveAt(i);
			}
		}

		T newState = Create<T>(handler, parameters);
		queue.Insert(queue.Count > 1 ? queue.Count - 1 : queue.Count, newState);
		return newState;
	}

	#endregion

	#region queries

	public bool IsEqualState<T>() where T : GameState
	{
		return state != null && state.IsEqualType(typeof(T));
	}

	public bool IsEqualPrevState<T>() where T : GameState
	{
		return prevState != null && prevState.IsEqualType(typeof(T));
	}

	public bool HasState<T>() where T : GameState
	{
		foreach (GameState queued in queue)
		{
			if (queued.IsEqualType(typeof(T)))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the queue holds states and every one is a T.
	/// </summary>
	public bool HasStateOnly<T>() where T : GameState
	{
		if (queue.Count == 0)
			return false;

		foreach (GameState queued in queue)
		{
			if (!queued.IsEqualType(typeof(T)))
				return false;
		}
		return true;
	}

	#endregion

	private T Create<T>(GameState.OnExitHandler handler, object[] parameters) where T : GameState, new()
	{
		T newState = new T();
		newState.Init(owner, OnExitState);
		if (handler != null)
			newState.OnExitEvent += handler;
		if (newState.IsAttackType())
			BattleManager.instance.SetBattleInfo(owner, newState);

		newState.Awake(parameters);
		return newState;
	}

	/// <summary>
	/// The parameters of a push without an exit handler, the first one apart so that a lone null
	/// is read as "no handler".
	/// </summary>
	private static object[] Join(object parameter, object[] moreParameters)
	{
		object[] parameters = new object[1 + (moreParameters != null ? moreParameters.Length : 0)];
		parameters[0] = parameter;
		if (moreParameters != null)
			moreParameters.CopyTo(parameters, 1);
		return parameters;
	}

	private int NextIndex()
	{
		return queue.Count > 0 && queue[0].isStarted ? 1 : 0;
	}

	private void StartFront()
	{
		GameState front = state;
		if (front != null && !front.isStarted)
			front.Start();
	}

	private void OnExitState(GameState exitedState)
	{
		if (!queue.Remove(exitedState))
			return;

		prevState = exitedState;
		exitedState.OnDestroy();
	}

	private void Clear()
	{
		List<GameState> dropped = new List<GameState>(queue);
		queue.Clear();
		foreach (GameState droppedState in dropped)
		{
			droppedState.OnDestroy();
		}
		if (dropped.Count > 0)
			prevState = dropped[0];
	}

	#region IBasicDataContainer

	public void StartGame()
	{
	}

	public void GameOver()
	{
		Clear();
	}

	public void StartCampTurn()
	{
	}

	public void EndCampTurn()
	{
	}

	public void StartTurn()
	{
	}

	/// <summary>
	/// A turn cleared (the unit taken off the map by a tag) drops the states it left queued.
	/// </summary>
	public void ClearTurn()
	{
		Clear();
	}

	public void EndTurn()
	{
	}

	public void StartSystemTurn()
	{
	}

	/// <summary>
	/// Starts the front state on its first frame there, then updates it.
	/// </summary>
	public void Update()
	{
		GameState front = state;
		if (front == null)
			return;

		if (!front.isStarted)
		{
			front.Start();
			// Starting may exit the state at once.
			if (front != state)
				return;
		}

		front.Update();
	}

	public void ResumeGame()
	{
	}

	#endregion
}
