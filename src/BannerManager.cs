using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no data. bannerList only ever stays empty.
/// </summary>
public class BannerInfo
{
}


public class BannerManager
{
	#region Variables Singleton
	private static readonly BannerManager _instance = new BannerManager();
	public static BannerManager instance
	{
		get { return _instance;}
	}
	#endregion
	// 배너 목록
	public delegate	void	OnFinishBannerHandler();
	/// <summary>
	/// Never raised in the shown code, so a finishHandler passed to OpenBanner is never called.
	/// </summary>
	private event OnFinishBannerHandler OnFinishBannerEvent;
	
	private int bannerStepIndex;
	
	private string[][] bannerPlacementNames = new string[3][];
	private List<BannerInfo> bannerList = new List<BannerInfo>();
	private bool	isRunningOpen;
	private BannerPlace currentBannerPlace = BannerPlace.None;
	private BannerManager()
	{
		
	}
	
	public void Clear()
	{
	}
	
	// 배너 정보를 초기화
	private void ClearBannerInfo()
	{
	}
	
	// 특정 게임 위치에 맞는 배너를 미리 불러옴
	public void PreRequestBanner(BannerPlace bannerPlace)
	{
	}
	
	// 특정 게임 위치에 맞는 배너를 엶
	public bool	OpenBanner(BannerPlace bannerPlace, OnFinishBannerHandler finishHandler = null)
	{
		// Always reports that no banner opened. Callers should continue their flow right away
		// rather than wait for FinishBanner.
		return false;
	}

	// 시작전에 필요한 작업들 세팅
	void	ProcessStartOpenBanner()
	{
	}
	
	// 특정 게임 위치에 맞는 배너를 종료하자
	public void	FinishBanner()
	{
	}

	// 강제 배너 종료
	public void	CloseBanner()
	{
	}
}
