/*
 * Shows a prefab-based movie over the UI and runs each movie type's follow-up. Play stops any
 * current movie and loads the type's prefab from an asset bundle under the UI anchor. It also
 * adjusts music or mute, wires the skip button and popup action, and closes the Blind window.
 * Update ends the movie when animator layer 0 reaches the end of its state. StopMovieClip then
 * runs the follow-up, calls Clear and fires the finished event once. The first intro instead stays
 * paused on screen and opens nickname creation.
 */
using UnityEngine;
using ServerBenefit;

public class GUIMovieManager : MonoBehaviour
{
	public delegate void OnFinishedPlayingMovieHandler();
	
	public event OnFinishedPlayingMovieHandler OnFinishedPlayingMovieEvent;
	
	private	static GUIMovieManager	_instance;
	private	GameObject				movieClipGo;
	private Animator				movieClipAnimator;
	private UIButton				skipButton;
	
	private MovieType				currentMovieType;
	
	private bool					previousMuteState;
	
	public static GUIMovieManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUIMovieManager)) as GUIMovieManager;
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Several types share one bundle folder, while GetMovieResourceName tells their prefabs apart;
	/// for example, Credit and Epilogue both map to the epilogue folder. Unlisted types give an
	/// empty string.
	/// </summary>
	private static string GetMovieResourcePath(MovieType movieType)
	{
		switch(movieType)
		{
		case MovieType.IntroFirstPhase:
			return "/Resources/Movie/OpeningMovie_CN";
		case MovieType.IntroSecondPhase:
			return "/Resources/Movie/OpeningMovie_CN";
		case MovieType.PreEpilogue:
		case MovieType.Epilogue:
		case MovieType.Credit:
			return "/Resources/Movie/EpilogueMovie";
		case MovieType.GuildSenarioMovie:
			return "/Resources/Movie/GuildSenarioMovie";
		case MovieType.PreBridgeScenario:
		case MovieType.BridgeScenarioMovie_01:
		case MovieType.BridgeScenarioMovie_02:
		case MovieType.BridgeScenarioMovie_03:
			return "/Resources/Movie/BridgeScenarioMovie";
		default:
			break;
		}
		
		return string.Empty;
	}
	
	private static string GetMovieResourceName(MovieType movieType)
	{
		switch(movieType)
		{
		case MovieType.IntroFirstPhase:
			return "MovieClip-Intro";
		case MovieType.IntroSecondPhase:
			return "MovieClip-Intro_male";
		case MovieType.Epilogue:
			return "EpilogueMovie";
		case MovieType.PreEpilogue:
			return "PreEpilogueMovie";
		case MovieType.Credit:
			return "EndingCredit";
		case MovieType.GuildSenarioMovie:
			return "GuildSenarioMovie";

		case MovieType.PreBridgeScenario:
			return "PreBridgeScenarioMovie_01";
		case MovieType.BridgeScenarioMovie_01:
			return "BridgeScenarioMovie_01";
		case MovieType.BridgeScenarioMovie_02:
			return "BridgeScenarioMovie_02";
		case MovieType.BridgeScenarioMovie_03:
			return "BridgeScenarioMovie_03";
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Only these two types switch the background music in Play; every other type returns None.
	/// </summary>
	private static SoundSceneType GetMovieSoundType(MovieType movieType)
	{
		if(movieType == MovieType.IntroFirstPhase)
		{
			return SoundSceneType.Intro;
		}
		else if(movieType == MovieType.Epilogue)
		{
			return SoundSceneType.Epilogue;
		}
		
		return SoundSceneType.None;
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}
		
	private void Update()
	{
		if(this.movieClipGo == null)
		{
			return;
		}
		
		// normalizedTime reaches 1 once layer 0's current state has played through. A paused
		// animator counts as not playing, so a paused movie is never stopped here.
		if(this.IsPlaying() && this.movieClipAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			this.StopMovieClip();
		}
	}
	
	/// <summary>
	/// Undoes what Play set up: the popup action, the instance and the skip handler. It also
	/// reopens the Blind window that Play closed.
	/// </summary>
	public void Clear()
	{
		InputController.instance.RemoveAtPopupAction(this.OnSkipButtonPressed);
		
		UtilFunc.Destroy(this.movieClipGo);
		
		this.movieClipGo = null;
		this.movieClipAnimator = null;
		
		this.currentMovieType = MovieType.None;
		
		if(this.skipButton != null)
		{
			UIEventListener.Get(this.skipButton.gameObject).onClick -= this.OnSkipButtonPressed;
			this.skipButton = null;
		}

		GUIManager.instance.OpenWindow(WindowType.Blind);
	}
	
	/// <summary>
	/// Returns false when game direction is off. It also returns false when the prefab is missing,
	/// though by then any current movie has already been stopped.
	/// </summary>
	public static bool Play(MovieType movieType, OnFinishedPlayingMovieHandler handler = null, bool IsActive = false)
	{
        // 연출 정보 체크 로직 추가
		if(!GameConfig.instance.doesGameDirectionShow)
        {
            return false;
        }
        
		// Stopping first runs the previous movie's follow-up and finished event before this call's
		// handler is attached.
		instance.StopMovieClip();

		GameObject flashPlayerGo = null;
		string flashPlayerFilePath = string.Empty;
		string repName = GetMovieResourceName(movieType);

		flashPlayerFilePath = ResourceManager.GetAssetBundlePath(GetMovieResourcePath(movieType), repName, true);
		flashPlayerGo = ResourceManager.LoadPrefabFromAssetBundle(flashPlayerFilePath, repName, true, false);

		string path = string.Format("{0}/{1}", "/Resources/Movie/OpeningMovie_CN", repName);
		
		if(flashPlayerGo == null)
		{
			Debug.LogError("Not found OpeningMovie : " + path);
			return false;
		}
		
		//---------------------------------------------
		instance.movieClipGo = GameObject.Instantiate(flashPlayerGo) as GameObject;
		
		Transform trans = instance.movieClipGo.transform;
		
		trans.parent = GUIManager.instance.uiAnchor.transform;
		trans.localPosition = flashPlayerGo.transform.localPosition;
		trans.localScale = flashPlayerGo.transform.localScale;
		
		instance.movieClipAnimator = instance.movieClipGo.GetComponent<Animator>();

		if(GetMovieSoundType(movieType) != SoundSceneType.None)
		{
			SoundManager.PauseBGM();
			SoundManager.PlayBGM(GetMovieSoundType(movieType));
		}
		else if(movieType == MovieType.PreEpilogue ||
				movieType == MovieType.PreBridgeScenario)
		{
			instance.previousMuteState = SoundManager.GetMute();
			SoundManager.SetMute(true);
		}
		
		instance.skipButton = instance.movieClipGo.GetComponentInChildren<UIButton>();
		
		if(instance.skipButton != null)
		{
			UIEventListener.Get(instance.skipButton.gameObject).onClick += instance.OnSkipButtonPressed;
		}
		
		// Registers the skip handler with InputController as a popup action as well; Clear and the
		// first-intro stop remove it again.
		InputController.instance.PushPopup(instance.OnSkipButtonPressed);
		
		instance.currentMovieType = movieType;
		
		 if(handler != null)
		{
			// Removing before adding keeps a handler passed again from being subscribed twice.
			instance.OnFinishedPlayingMovieEvent -= handler;
			instance.OnFinishedPlayingMovieEvent += handler;
		}

		GUIManager.instance.CloseWindow(WindowType.Blind);

		if(IsActive)
		{
			instance.movieClipGo.SetActive(true);
		}
		
		return true;
	}
	
	private void StopMovieClip()
	{
		switch(this.currentMovieType)
		{
		// The first intro does not clear. The movie stays on screen paused with skip unhooked
		// while the nickname window opens, and no finished event fires.
		case MovieType.IntroFirstPhase:
			{
				GUIManager.instance.OpenWindow(WindowType.MakeNickname);

				Pause();
				if(this.skipButton != null)
				{
					UIEventListener.Get(this.skipButton.gameObject).onClick -= this.OnSkipButtonPressed;
				}
				
				InputController.instance.RemoveAtPopupAction(this.OnSkipButtonPressed);
				
				return;
			}
		// After the second intro, an automatic login is tried with the stored site ID.
		case MovieType.IntroSecondPhase:
			{
				NetworkManager.instance.TryAutoLogin(NetworkManager.instance.siteID);
			}
			break;
		case MovieType.PreEpilogue:
		case MovieType.PreBridgeScenario:
			{
				SoundManager.SetMute(this.previousMuteState);

				this.previousMuteState = false;
			}
			break;
		case MovieType.Epilogue:
			{
				// 화면 잠자기 풀기
				GameRule.instance.SetScreenSleepTimeOut(GameConfig.instance.optionSleep);
				GUIManager.instance.CloseWindow(WindowType.DungeonWorldMap);
		
				// 메인 로비
				GUIManager.instance.OpenWindow(WindowType.MainLobby);
			}
			break;
		}
		
		// Clear runs before the event fires. The event is then set to null so its handlers do not
		// carry over to the next Play.
		this.Clear();
		
		if(OnFinishedPlayingMovieEvent != null)
		{
			OnFinishedPlayingMovieEvent();
		}
		
		OnFinishedPlayingMovieEvent = null;
	}
	
	/// <summary>
	/// Both the button click and the popup action end here; the two intro phases first send a
	/// funnel statistic.
	/// </summary>
	private void OnSkipButtonPressed(GameObject go)
	{
		switch(currentMovieType)
		{
		case MovieType.IntroFirstPhase:
			GameStatistics.instance.SendFunnel("07_SKIP1");
			break;
		case MovieType.IntroSecondPhase:
			GameStatistics.instance.SendFunnel("09_SKIP2");
			break;
		}
		
		this.StopMovieClip();
	}

	public void Resume()
	{
		if(this.movieClipAnimator == null)
		{
			return;
		}
		
		this.movieClipAnimator.speed = 1f;
	}

	public void Pause()
	{
		if(this.movieClipAnimator == null)
		{
			return;
		}
		
		this.movieClipAnimator.speed = 0f;
	}

	public bool IsPlaying()
	{
		if(this.movieClipAnimator == null)
		{
			return false;
		}

		if(this.movieClipAnimator.speed == 0f)
		{
			return false;
		}
		
		return true;
	}
}
