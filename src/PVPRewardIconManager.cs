using UnityEngine;

/// <summary>
/// Keeps the node under which the PvP window caches its reward icons while it lives; the icons go
/// with the window or with the PvP data (sign-out).
/// </summary>
public class PVPRewardIconManager
{
	private static readonly PVPRewardIconManager _instance = new PVPRewardIconManager();
	public static PVPRewardIconManager instance
	{
		get { return _instance; }
	}

	private GameObject _cacheNode;

	private PVPRewardIconManager()
	{
	}

	/// <summary>The PvP window's icon cache starts empty under this node.</summary>
	public void CreateRewardIcons(GameObject cacheNode)
	{
		DestroyRewardIcons();
		_cacheNode = cacheNode;
	}

	/// <summary>Every cached reward icon is destroyed.</summary>
	public void DestroyRewardIcons()
	{
		if (_cacheNode == null)
		{
			return;
		}
		for (int i = _cacheNode.transform.childCount - 1; i >= 0; i--)
		{
			UtilFunc.Destroy(_cacheNode.transform.GetChild(i).gameObject);
		}
		_cacheNode = null;
	}
}
