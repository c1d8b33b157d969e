/*
 * Holds a list of wave position tweens and spreads them evenly along their paths, so the waves
 * appear staggered. It also lets callers set every wave's duration together. Each loop skips null
 * list entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossLobbyWaveDirectionControl : MonoBehaviour
{
	#region Property
	[SerializeField]
	private List<TweenPosition> waveObjs = new List<TweenPosition>();

	[SerializeField]
	private float defaultDuration = 4f;
	#endregion

	#region Function
	/// <summary>
	/// 파도 객체 초기화
	/// </summary>
	public void InitWaveObjTransform()
	{
		for (int i = 0; i < waveObjs.Count; ++i)
		{
			if (waveObjs[i] == null)
			{
				continue;
			}

			waveObjs[i].ResetToBeginning();
			waveObjs[i].duration = defaultDuration;
			// Delays are staggered by index: with duration 4 and 4 waves, wave 2 starts after 4 /
			// 4 * 2 = 2 seconds.
			waveObjs[i].delay = waveObjs[i].duration / waveObjs.Count * i;
		}
	}

	/// <summary>
	/// 파도 객체 마무리
	/// </summary>
	public void FinishWaveObjTransform()
	{
		for(int i = 0; i < waveObjs.Count; ++i)
		{
			if(waveObjs[i] == null)
			{
				continue;
			}
		}
	}

	/// <summary>
	/// 파도 갯수만큼 자동 배치
	/// </summary>
	public void SetWaveObjTransformAutomatically()
	{
		for(int i = 0; i < waveObjs.Count; ++i)
		{
			if(waveObjs[i] == null)
			{
				continue;
			}

			Vector3 spacingPos = waveObjs[i].to - waveObjs[i].from;
			// Each wave's own path is split into Count equal steps; with 4 waves, wave 1 sits one
			// quarter of the way from from to to.
			spacingPos = spacingPos / waveObjs.Count;

			waveObjs[i].value = waveObjs[i].from + (spacingPos * i); 
			// tweenFactor matches the placed position, so playback continues from there with no
			// delay instead of jumping back to the start.
			waveObjs[i].tweenFactor = 1f/waveObjs.Count * i;
			waveObjs[i].delay = 0;
		}
	}

	/// <summary>
	/// 모든 파도 객체 duration 설정
	/// </summary>
	public void SetWaveObjsDuration(float seconds = 4f)
	{
		for(int i = 0; i < waveObjs.Count; ++i)
		{
			if(waveObjs[i] == null)
			{
				continue;
			}

			waveObjs[i].duration = seconds;
		}
	}
	#endregion
}
