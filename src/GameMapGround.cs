/*
 * Unity component holding one serialized pivot value, center by default, behind a plain property.
 */
using UnityEngine;

public class GameMapGround : MonoBehaviour {

	/// <summary>
	/// 枢轴点
	/// </summary>
	[SerializeField]
	private PivotType _pivot = PivotType.Center;

	public PivotType pivot{
		get{
			return _pivot;
		}
		set{
			_pivot = value;
		}
	}
}
