/*
 * Plays a GAF movie clip from an additively loaded scene through a small phase machine. Play loads
 * the scene, hides the UI camera, pauses music and sets LoadingLevel. Update then retries
 * StartMovieClip each frame until a MovieCamera object holding a clip exists. Once the clip stops
 * playing, StopMovieClip clears it and brings back the camera and the music. The skip button, when
 * present, takes the same stop path.
 */
using UnityEngine;

public class FlashMovieManager : MonoBehaviour
{
	private	GameObject					movieClipRootGo;
	private	GAFMovieClip				movieClip;
	private FlashMovieManager.PlayingPhase	step;
	private MovieType				movieType;
	
	private	static FlashMovieManager	_instance;

	private	enum PlayingPhase
	{
		None,
		LoadingLevel,
		Playing,
		Done
	}
	
	public static FlashMovieManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(FlashMovieManager)) as FlashMovieManager;
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// True only in the Playing phase when the clip is missing or has stopped; every other phase
	/// returns false.
	/// </summary>
	public bool IsCompletable()
	{
		if(step == FlashMovieManager.PlayingPhase.Playing)
		{
			return movieClip != null ? !this.movieClip.isPlaying() : true;
		}
		
		return false;
	}
	
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
	}
		
	private void Update()
	{
		// StartMovieClip returns early while the loaded scene has no MovieCamera or clip yet, so
		// this retries every frame until both appear.
		if(this.step == FlashMovieManager.PlayingPhase.LoadingLevel)
		{
			this.StartMovieClip();
		}
		else if(this.step == FlashMovieManager.PlayingPhase.Playing && this.movieClip != null &&
			   !this.movieClip.isPlaying())
		{
			this.StopMovieClip();
		}
	}
	
	public void Clear()
	{
		UtilFunc.Destroy(this.movieClipRootGo);
		this.movieClipRootGo = null;
		this.movieClip = null;
		
		// Done leaves Update idle until the next Play.
		step = FlashMovieManager.PlayingPhase.Done; 
	}

	public static bool Play(string movieSceneName)
	{
        // 연출 정보 체크 로직 추가
		if(!GameConfig.instance.doesGameDirectionShow)
        {
            return false;
        }
        
		if(Global.IsInvalidValue(movieSceneName) == true)
		{
			return false;
		}

		instance.Clear();
		
		Application.LoadLevelAdditive(movieSceneName);
		// Set after Clear, because Clear leaves the phase at Done.
		instance.step = FlashMovieManager.PlayingPhase.LoadingLevel;

		GUIManager.uiCamera.gameObject.SetActive(false);

		SoundManager.PauseBGM();

		return true;
	}

	// Private Methods
	
	private void StartMovieClip()
	{
		this.movieClipRootGo = GameObject.Find("MovieCamera");
		
		if(this.movieClipRootGo == null)
		{
			return;
		}

		this.movieClip = this.movieClipRootGo.GetComponentInChildren<GAFMovieClip>();
		
		if(this.movieClip == null)
		{
			return;
		}

		MovieClipSkipButton holder = movieClipRootGo.GetComponent<MovieClipSkipButton>();
		
		if(holder != null)
		{
			holder.OnSkipButtonPressedEvent += this.OnSkipButtonPressed;
		}
		
		this.movieClip.play();
		step = FlashMovieManager.PlayingPhase.Playing;
	}

	private void StopMovieClip()
	{
		Clear();

		GUIManager.uiCamera.gameObject.SetActive(true);

		// Music that the option turned off stays off.
		if(GameConfig.instance.optoinSoundBGM != 0)
		{
			SoundManager.ResumeBGM();
		}
	}

	private void OnSkipButtonPressed()
	{
		this.StopMovieClip();
	}	
}
