using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the battle's critical-hit directions (the awakening attack cut: zoom in, slow time, zoom
/// out) and knows which are running; the camera refuses input while one is. It lives in the game
/// scene (made from its prefab when the scene is ready), so instance is null outside battle.
/// </summary>
public class DirectionManager : MonoBehaviour
{
	private static DirectionManager _instance;
	public static DirectionManager instance
	{
		get { return _instance; }
	}

	private readonly List<int> _runningDirections = new List<int>();
	private int _lastDirectionID;

	/// <summary>The camera zoom before the first running critical direction, which the last one goes back to.</summary>
	public float oldCriticalCameraOrthoSize { get; private set; }

	void Awake()
	{
		_instance = this;
		EventGenerator.instance.OnGameDirection += OnGameDirection;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnGameDirection -= OnGameDirection;
		}
	}

	public bool IsDirecting(GameDirectionType directionType)
	{
		return _runningDirections.Count > 0;
	}

	/// <summary>Whether this direction is the one started last of those running.</summary>
	public bool IsLastDirection(int directionID)
	{
		return _runningDirections.Count > 0 && _runningDirections[_runningDirections.Count - 1] == directionID;
	}

	/// <summary>
	/// A critical hit of the player's side: its direction plays (a cooperative attack chains its
	/// criticals; a single attack plays one at a time).
	/// </summary>
	public void DirectionCritical(CastPowerInfo castPowerInfo, bool isCoopPlay)
	{
		if (IsDirecting(GameDirectionType.Critical) && isCoopPlay == false)
		{
			return;
		}
		if (_runningDirections.Count == 0)
		{
			oldCriticalCameraOrthoSize = GameCamera.instance.orthoSize;
		}

		Character target = castPowerInfo.target;
		float damage = 0f;
		foreach (EffectPowerInfo info in castPowerInfo.epInfos)
		{
			if (info != null)
			{
				damage += info.finalPower;
			}
		}
		bool targetIsDead = target != null && damage >= target.stats.hp;
		GameMapTile targetTile = target != null ? target.assets.tile : null;

		int directionID = ++_lastDirectionID;
		_runningDirections.Add(directionID);
		GameObject directionObject = new GameObject("DirectionAwakaningAttack");
		directionObject.transform.parent = transform;
		DirectionAwakaningAttack direction = directionObject.AddComponent<DirectionAwakaningAttack>();
		direction.directionID = directionID;
		direction.Direction(directionID, castPowerInfo.caster, castPowerInfo.castSkill, targetTile, targetIsDead);
	}

	private void OnGameDirection(GameDirectionEvent directionEvent, int directionID)
	{
		if (directionEvent == GameDirectionEvent.Finish)
		{
			_runningDirections.Remove(directionID);
		}
	}
}
