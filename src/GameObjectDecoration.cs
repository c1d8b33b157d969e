using UnityEngine;

/// <summary>
/// Placement data for spawning one decoration; go holds the spawned instance once it exists.
/// </summary>
public class GameObjectDecoration{
	/// <summary>
	/// 装饰物实例化，要设置的位置
	/// </summary>
	public Vector3 localPosition;
	
	/// <summary>
	/// 装饰物实例化，要设置的缩放系数
	/// </summary>
	public Vector3 localScale;
	
	/// <summary>
	/// 装饰物实例化，要设置的欧拉角
	/// </summary>
	public Vector3 localEulerAngles;
	
	/// <summary>
	/// 装饰物实例化，要设置的prefab名称
	/// </summary>
	public string prefabName;

	/// <summary>
	/// 最终实例化的装饰物
	/// </summary>
	public GameObject go;
}
