using UnityEngine;
using System;

/// <summary>
/// 카메라 액션의 카메라 흔들림 및 감속 연출 시 필요한 파라미터
/// </summary>
[Serializable]
public struct AllStrategiesDirectingParams
{
    [SerializeField] private AnimationCurve _aniCurve;
    
    public AnimationCurve aniCurve { get { return _aniCurve; } }

    /// <summary>
    /// The curve is always read over a fixed 0 to 1 time range.
    /// </summary>
    public float endTime { get { return 1f; } }
}
