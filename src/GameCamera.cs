/*
 * Drives the scene's game camera: it pans with iTween tweens or direct position sets, zooms
 * through the tk2dCamera ZoomFactor, shakes, and plays zoom sequences read from GameRule. Static
 * accessors lazily find the GameCamera in the scene and its tk2dCamera, so the static methods act
 * on that one instance. The flags isMoving, isInertiaMoving, isZooming, isShaking and
 * isEventActive are set when a tween starts, cleared by StopTween, FinalizeTween or the iTween
 * completion callbacks, and read by IsControllableMove and IsControllableZoomInOut to gate player
 * input. Zoom changes made here go through the orthoSize setter, except the 1.4 start value that
 * the tkCamera getter writes.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameCamera : MonoBehaviour {

	Transform _cameraTransform;
	Rect boundaryRect;

	/// <summary>
	/// Cached by the instance getter and cleared by Dispose, so the next access searches the scene
	/// again.
	/// </summary>
	static GameCamera _instance;
	static tk2dCamera _camera;

	[SerializeField]
	private Vector3 _StartPoint;

	bool isMoving = false;
	bool isInertiaMoving = false;
	bool isEventActive = false;
	bool isShaking = false;
	bool isZooming = false;
	/// <summary>
	/// Set by MoveToBetween when it zooms out to fit two targets; while true, alignedOrthoSize
	/// holds the zoom to return to.
	/// </summary>
	bool isAlignedView = false;

	static readonly Vector3 UIOffset = new Vector3(0, 0, 0);

	float alignedOrthoSize = 0;

	public float maxZoomInSize {
		get
		{
			// The common GameRule size wins whenever it is valid, and also when this camera's own
			// value is invalid; otherwise the serialized value is used.
			return (Global.IsValidValue(GameRule.MaxZoomInCommonSize) || Global.IsInvalidValue( _maxZoomInSize))
					? GameRule.MaxZoomInCommonSize : _maxZoomInSize;
		}
		set { _maxZoomInSize = value; }
	}
	
	public float maxZoomOutSize {
		get
		{
			return Global.IsInvalidValue(_maxZoomOutSize) ? GameRule.MaxZoomOutCommonSize : _maxZoomOutSize;
		}
		set { _maxZoomOutSize = value; }
	}

	[SerializeField]
	private float _maxZoomInSize = 1.8f;
	
	[SerializeField]
	private float _maxZoomOutSize = 1.0f;
	
	public float orthoSize {
		get { return GameCamera.tkCamera.ZoomFactor; }
		private set {
			// Every assignment is passed through UtilFunc.MinMax with maxZoomOutSize and
			// maxZoomInSize as bounds; with the serialized defaults the range is 1.0 to 1.8. A
			// result equal to zero is replaced with 0.01.
			float zoom = UtilFunc.MinMax(maxZoomOutSize, value, maxZoomInSize);
			zoom = UtilFunc.IsEqualFloat(zoom, 0) ? 0.01f : zoom;

			// If this is the first access to tkCamera, its getter first writes 1.4; this
			// assignment then overwrites it.
			GameCamera.tkCamera.ZoomFactor = zoom;
		}
	}
	
	public Transform cameraTransform { get { return this._cameraTransform; } }
	
	float originalZoomValue;
	Vector3 startTouchCamerapos;
	
	// 스킬 사용시 카메라 연출을 위한 데이터.
	private SkillCameraZoomDirection _curSkillZoomDirection = null;
	
	// 스킬 연출 외의 액션 카메라 연출 시
	private bool IsEffectCameraAction = false;

	public static GameCamera instance {
		get {
			if (GameCamera._instance == null)
				GameCamera._instance = (GameCamera)GameObject.FindObjectOfType(typeof(GameCamera));
			return GameCamera._instance;
		}
	}
	
	public static tk2dCamera tkCamera {
		get {
			if (GameCamera._camera == null) {
				if(GameCamera.instance != null) {
					GameCamera._camera = GameCamera.instance.GetComponent<tk2dCamera>();
					// This start value skips the orthoSize setter's limits, so it stays in effect
					// until something assigns orthoSize.
					GameCamera._camera.ZoomFactor = 1.4f;
				}
			}			
			return GameCamera._camera;
		}
	}

	public Vector3 StartPoint {
		get{ return this._StartPoint; }
		set{ _StartPoint = value; }
	}

	private float _dragingFactor = 0.86f;
	public float dragingFactor {
		get{ return _dragingFactor; }
		set{ _dragingFactor = value; }
	}
	
	public bool isCompleteGameStage= false;

	/// <summary>
	/// Set only by EnableMoveCamera; until then IsControllableMove always returns false.
	/// </summary>
	bool isCameraEnabeOnMoveState = false;

	public bool isMovingComplete { get { return !this.isMoving; }}
	public bool isEventActionCompleted { get; private set; }
	
	public bool isSkillZooming {
		get {
			// True for the whole of a skill zoom sequence and for any camera action flagged
			// through SkillEffectHasCameraAction.
			return this._curSkillZoomDirection != null || this.IsEffectCameraAction;
		}
	}

	/// <summary>
	/// Cancels every iTween running on the camera object and clears all four motion flags, so a new
	/// move or zoom can start from a clean state.
	/// </summary>
	void StopTween () {
		iTween.Stop (instance.gameObject);
		this.isMoving = false;
		isInertiaMoving = false;
		isShaking = false;
		isZooming = false;
	}

	/// <summary>
	/// Clears the same four flags as StopTween, but goes through iTween.TweenComplete instead of
	/// iTween.Stop.
	/// </summary>
	public void FinalizeTween() {
		iTween.TweenComplete(instance.gameObject);
		this.isMoving = false;
		isInertiaMoving = false;
		isShaking = false;
		isZooming = false;
	}

	public void EnableMoveCamera () {
		isCameraEnabeOnMoveState = true;
	}

	public void InitStartPoint () {
		isCompleteGameStage = false;
		this.transform.localPosition = _StartPoint;
	}

	/// <summary>
	/// Returns false on the first blocking condition. When isDrag is false, a scripted move blocks
	/// input but an inertia move does not. When isDrag is true, no move blocks it. Auto play, an
	/// enemy camp's turn, the listed windows, a popup, and a member running AI also block it.
	/// </summary>
	public static bool IsControllableMove (bool isDrag = false) {
		DirectionManager directionManager = DirectionManager.instance;
		if (directionManager == null) return false;
		if (directionManager.IsDirecting(GameDirectionType.Critical)) return false;
		GameStage gameStage = GameStage.instance;
		if (!gameStage) return false;
		GameCamera gameCamera = GameCamera.instance;
		GameGUI gameGUI = GUIManager.instance.uiGameGUI;
		Character member = gameStage.currentMember;
		if (gameCamera == null) return false;
		if (gameCamera.isCompleteGameStage) return false;
		if (!gameCamera.isCameraEnabeOnMoveState) return false;
		if (!isDrag && gameCamera.isMoving && !GameCamera.instance.isInertiaMoving) return false;
		if (gameCamera.isEventActive) return false;
		if (gameCamera.isShaking) return false;
		if (BattleManager.instance.IsCharacaterAction()) return false;
		if (GameConfig.instance.isAutoPlay) return false;
		if (gameStage.currentCamp.campType != GameCampType.Player) return false;

		GUIManager guiManager = GUIManager.instance;
		if (guiManager.IsOpen(WindowType.GameOver)) return false;
		if (guiManager.IsOpen(WindowType.Dialog)) return false;
		if (guiManager.IsOpen(WindowType.InputBreaker)) return false;
		if (guiManager.IsOpen(WindowType.Chatting)) return false;

		if (gameGUI.isShowPopup) return false;
		if (member != null && member.isRunningAI == true) return false;

		return true;
	}
	
	/// <summary>
	/// Works like IsControllableMove, but any move blocks zooming and the game must have started. A
	/// current member that is not a Player type allows zooming before the AI check runs.
	/// </summary>
	public static bool IsControllableZoomInOut() {
		if (DirectionManager.instance == null) return false;
		if (DirectionManager.instance.IsDirecting(GameDirectionType.Critical)) return false;
		if (GameStage.instance != null) {
			if (!GameStage.instance.isStartGame) return false;
		} else {
			return false;
		}

		GameCamera gameCamera = GameCamera.instance;
		GUIManager guiManager = GUIManager.instance;
		GameGUI gameGUI = guiManager.uiGameGUI;
		Character member = GameStage.instance.currentMember;

		if (gameCamera == null) return false;
		if (gameCamera.isCompleteGameStage) return false;
		if (gameCamera.isMoving) return false;
		if (gameCamera.isEventActive) return false;
		if (gameCamera.isShaking) return false;
		if (BattleManager.instance.IsCharacaterAction()) return false;
		
		if (guiManager.IsOpen(WindowType.GameOver)) return false;
		if (guiManager.IsOpen(WindowType.Dialog)) return false;
		if (guiManager.IsOpen(WindowType.InputBreaker)) return false;
		if (guiManager.IsOpen(WindowType.Chatting)) return false;

		if (gameGUI.isShowPopup) return false;
		if (member != null) {
			if (member.characterType != CharacterType.Player) return true;
			if (member.isRunningAI == true) return false;
		}

		return true;
	}
	
	/// <summary>
	/// Stores left/top as the origin and the spans as size. For example left 0, top 0, right 20,
	/// bottom 12 gives width 20 and height 12.
	/// </summary>
	public void SetBoundaryRect(float leftPosition, float topPosition, float rightPosition, float bottomPosition) {
		this.boundaryRect.x = leftPosition;
		this.boundaryRect.y = topPosition;
		this.boundaryRect.width = rightPosition - leftPosition;
		this.boundaryRect.height = bottomPosition - topPosition;
	}
	
	void Awake() {
		// Reading orthoSize back afterwards stores the limited value, not the raw GameRule value,
		// as the zoom that ResetCameraValue returns to.
		orthoSize = GameRule.instance.viewSizeOfGameCamera;
		Camera this_camera = this.gameObject.GetComponent<Camera>();
		// Tagging the camera MainCamera lets Unity's Camera.main return it.
		this_camera.tag = "MainCamera";

		originalZoomValue = orthoSize;
		this._cameraTransform = this.transform;
	}
	
	public event DelegateFinishComplete OnFinishComplete;
	public delegate void DelegateFinishComplete();

	// 원래 사이즈로 되돌림.
	public void ResetCameraValue() {
		instance.orthoSize = instance.originalZoomValue;
	}

	public static Transform PickTransForm(Vector2 screenPosition) {
		if(GameCamera.tkCamera == null)
			return null;

		Ray ray = GameCamera.tkCamera.camera.ScreenPointToRay(screenPosition);
		RaycastHit collider_info;
		if (Physics.Raycast(ray,	out collider_info,
		                    7000f, GameDefs.tileTouchRayMask)) {
			return collider_info.collider.transform;
		}		
		return null;
	}
	
	/// <summary>
	/// A raw delta added to the current zoom, so a pinch is also kept within the zoom limits. It
	/// drops the aligned-view state, so RestoreZoomWhenViewIsAligned will no longer undo an earlier
	/// fit.
	/// </summary>
	public static void ZoomByPinch(float zoomDelta) {		//pinch_to_zoom (single variable)
		instance.orthoSize += zoomDelta;
		instance.isAlignedView = false;
	}
	
	/// <summary>
	/// A running move is finished first. iTween then tweens a Vector2 whose x carries the zoom from
	/// the current orthoSize to zoomFactor, calling OnZoom every frame and OnZoomComplete at the
	/// end.
	/// </summary>
	public static void Zoom(float zoomFactor, float zoomTime, float zoomDelay = 0) {
		if(instance.isMoving) {
			instance.FinalizeTween();
		}

		instance.isZooming = true;
		
		Hashtable arg = new Hashtable();
		arg.Add("easetype", iTween.EaseType.linear);
		arg.Add("onupdate", "OnZoom");
		arg.Add("time", zoomTime);
		arg.Add("from", new Vector2(instance.orthoSize, 0));
		arg.Add("to", new Vector2(zoomFactor, 0));
		arg.Add("onComplete", "OnZoomComplete");
		arg.Add("onCompleteTarget", instance.gameObject);
		if (zoomDelay > 0) {
			arg.Add("delay", zoomDelay);
		}
		iTween.ValueTo(instance.gameObject, arg);
	}

	void OnZoom(Vector2 zoomFactor) {
		// Goes through the setter, so every tween frame is kept within the zoom limits even if the
		// tween's end value lies outside them.
		this.SetOrthoSize(zoomFactor.x);
	}

	void OnZoomComplete() {
		isZooming = false;
		// OnFinishComplete fires after every Zoom that reaches its end, including the steps of the
		// scripted sequences.
		if(OnFinishComplete != null)
			OnFinishComplete();
	}

	public void SetOrthoSize(float newOrthoSize)
	{
		this.orthoSize = newOrthoSize;
	}

	/// <summary>
	/// Targets the tile's local position plus the offset of the character standing on it. Tags
	/// containing "BOSS-" use only half that offset. IsIgonrePosition skips the offset entirely.
	/// </summary>
	public static void MoveTo(GameMapTile target, float moveTime = 0f, float moveDelay = 0f, bool IsIgonrePosition = false) {
		if (target == null) return;
		
		Vector3 targetPosition = target.transform.localPosition;
		          					
		// Character Offset이있으면, 옮겨주고
		if(!IsIgonrePosition) {
			Character character = target.character;
			if(character != null) {
				// 이미터 오브젝트라면.
				if(character.gametag.IsContainName("BOSS-")) {
					targetPosition += (character.offsetOnTile / 2);
				}
				else {
					targetPosition += character.offsetOnTile;
				}
			}
		}
		MoveTo(targetPosition, moveTime, moveDelay);
	}

	public static void MoveTo(GameMapTile target, Vector3 offset, float moveTime = 0f, float moveDelay = 0f) {
		if (target == null) return;

		Vector3 targetPosition = target.transform.localPosition;

		Character character = target.GetComponentInChildren<Character>();
		if (character != null)
			targetPosition += character.offsetOnTile;

		// The offset shrinks as the zoom factor grows. An offset of (2,0,0) subtracts (1,0,0) at
		// zoom 1.0 and (0.5,0,0) at zoom 2.0.
		targetPosition -= (offset * 1f / instance.orthoSize * 0.5f);

		MoveTo(targetPosition, moveTime, moveDelay);
	}

	/// <summary>
	/// Centers the camera halfway between two tiles. With isAlignView, it can also zoom out so that
	/// both targets and their characters' bounds fit on screen. In a GuildRaidDungeon stage no
	/// character offsets or bounds are added, so only the raw tile distance counts.
	/// </summary>
	public static void MoveToBetween(GameMapTile target1, GameMapTile target2, float moveTime = 0f, float moveDelay = 0f, bool isAlignView = false) {
		if (target1 == null || target2 == null) return;
		
		Vector3 targetPosition1 = target1.transform.localPosition;
		Vector3 targetPosition2 = target2.transform.localPosition;
		Vector3 cameraMoveTargetBoundsSize = Vector3.zero;
		
		if (GameStage.instance.stageType != GameStageType.GuildRaidDungeon) {
			Character character1 = target1.character;
			if (character1 != null) {
				targetPosition1 += character1.offsetOnTile;
				
				if (isAlignView)
					cameraMoveTargetBoundsSize += character1.boundsSize;
			}
			
			Character character2 = target2.character;
			if (character2 != null) {
				if (character2.gametag.IsContainName("BOSS-")) targetPosition2 += (character2.offsetOnTile / 2);
				else targetPosition2 += character2.offsetOnTile;	
				
				if (isAlignView)
					cameraMoveTargetBoundsSize += character2.boundsSize;
			}
		}

		if (isAlignView)
		{
			cameraMoveTargetBoundsSize.x += Mathf.Abs(targetPosition2.x-targetPosition1.x);
			cameraMoveTargetBoundsSize.y += Mathf.Abs(targetPosition2.y-targetPosition1.y);

			float targetOrthoSize = Gettk2dCameraOrthoSize();
			Vector2 tk2dCameraScale = Gettk2dCameraScale();
			Vector2 targetSize = Vector2.zero;

			// Converts the world-space span into a fraction of the target resolution at zoom 1,
			// using the pixel scale and world units per pixel from the two helpers below.
			targetSize.Set(
				(cameraMoveTargetBoundsSize.x*tk2dCameraScale.x) / (tkCamera.TargetResolution.x * targetOrthoSize),
				(cameraMoveTargetBoundsSize.y*tk2dCameraScale.y) / (tkCamera.TargetResolution.y * targetOrthoSize));

			// The smaller inverse fraction is the zoom at which both axes still fit. For example
			// fractions (0.8, 0.5) give min(1.25, 2.0) = 1.25.
			float zoomFactor = Mathf.Min(1f/targetSize.x, 1f/targetSize.y);
			
			// The camera only zooms out to fit, never in. alignedOrthoSize is captured only on the
			// first fit, so repeated fits still restore the zoom from before the first one.
			if (zoomFactor < instance.orthoSize)
			{
				if (!instance.isAlignedView)
					instance.alignedOrthoSize = instance.orthoSize;

				instance.isAlignedView = true;
				if (moveTime <= 0f)
					instance.SetOrthoSize(zoomFactor);
				else
					Zoom(zoomFactor, moveTime, moveDelay);
			}
		}

		MoveTo((targetPosition1 + targetPosition2) * 0.5f, moveTime, moveDelay);
	}

	/// <summary>
	/// The target is a world position. LimitMovingArea turns it into a boundary-checked position,
	/// and the tween is aimed at the checked values.
	/// </summary>
	public static void InertiaMove(Vector3 target, float moveTime = 0) {	//관성이동
		
		Vector3 current_position = instance.cameraTransform.position;
		
		float xPosition_delta = target.x - current_position.x;
		float yPosition_delta = target.y - current_position.y;
		
		bool isEnableXPosition;			//true=이동가능, false=이동불가
		bool isEnableYPosition;
		
		Vector3 value = LimitMovingArea(xPosition_delta, yPosition_delta, out isEnableXPosition, out isEnableYPosition);
		
		if(target.x != value.x)	{		//카메라 이동 불가능한 상태
			target.x = value.x;				//지정할 target를 같은 값으로 바꿈
		}
		
		if(target.y != value.y)	{		//카메라 이동 불가능한 상태
			target.y = value.y;				//지정할 target를 같은 값으로 바꿈
		}

		MoveTo (target, moveTime, 0);				//카메라 이동
		// Set after MoveTo, because MoveTo clears the flag through StopTween or FinalizeTween.
		instance.isInertiaMoving = true;
	}
	
	public static void MoveTo(Vector3 target, float moveTime = 0f, float moveDelay = 0f) {
		GUIManager guim = GUIManager.instance;
		
		if (guim.IsOpen(WindowType.GameGUI))
			target -= (UIOffset * 1f / instance.orthoSize * 0.5f);

		// A zero or negative time places the camera immediately after cancelling any tween. A
		// timed move is dropped while a shake runs.
		if (moveTime <= 0f) {
			instance.StopTween();
			instance.cameraTransform.localPosition = target;
		} else {
			if (instance.isShaking) return;
		
			if(instance.isMoving)
			{	// 카메라 줌은 그대로두고, 무브 인게임 연출의 무브만 멈춘다.
				if(instance.isZooming)
				{
					instance.FinalizeTween();
				}
				else
				{	// 줌이 아닐때는, 그냥 멈춘다.
					instance.StopTween();
				}
			}
			// Both branches above clear isMoving, so it is set again here for the new tween.
			// OnCompleteMoving clears it when the tween ends.
			instance.isMoving = true;
			 	Hashtable arg = new Hashtable();
			arg.Add("position", target);
			arg.Add("time", moveTime);
			arg.Add("onComplete", "OnCompleteMoving");
			arg.Add("onCompleteTarget", instance.gameObject);
			if (moveDelay > 0) {
				arg.Add("delay", moveDelay);
			}			
			iTween.MoveTo(instance.gameObject, arg);
		}
	}
	
	void OnCompleteMoving() {
		
		isMoving = false;
		isInertiaMoving = false;
	}
	
	/// <summary>
	/// Returns to the zoom captured before the first MoveToBetween fit, and only if no pinch has
	/// cleared isAlignedView since then.
	/// </summary>
	public static void RestoreZoomWhenViewIsAligned(float zoomTime = 0.125f, float zoomDelay = 0f)
	{
		if (instance.isAlignedView)
		{
			instance.isAlignedView = false;
			Zoom(instance.alignedOrthoSize, zoomTime, zoomDelay);
		}
	}
	
	public static void SetPositionForSwipe(Vector2 movePos, out bool isEnableXPosition, out bool isEnableYPosition) {
		
		Vector3 current_position = instance.cameraTransform.position;

		// Turns the world-space swipe target into a delta from the camera's current world
		// position. LimitMovingArea then adds that delta to the local position.
		movePos.x = movePos.x - current_position.x;
		movePos.y = movePos.y - current_position.y;
			
		// Stopping tweens first keeps a running move or inertia tween from overwriting the swipe
		// position on the next frame.
		instance.StopTween();
		
		instance.cameraTransform.localPosition = LimitMovingArea(movePos.x, movePos.y, out isEnableXPosition, out isEnableYPosition);
	}
	
	public static void AddTo(Vector3 target) {
		AddTo(target.x, target.y);
	}

	/// <summary>
	/// The boundary flags are discarded; a blocked axis simply stays where it is.
	/// </summary>
	public static void AddTo(float deltaPositionX, float deltaPositionY) {
		bool isEnableXPosition, isEnableYPosition;
		instance.cameraTransform.localPosition = LimitMovingArea(deltaPositionX, deltaPositionY, out isEnableXPosition, out isEnableYPosition);
	}
	

	/// <summary>
	/// Adds the deltas to the current local position and checks each axis against the map's
	/// boundary tile in the direction of movement. A blocked axis keeps its current value and
	/// reports false. With no map, the sum is returned unchecked.
	/// </summary>
	static Vector3 LimitMovingArea(float deltaPositionX, float deltaPositionY, out bool isEnableXPosition, out bool isEnableYPosition) {
		
		GameMap map = GameStage.currentMap;			//현재 스테이지
		
		Vector3 cPos = instance.cameraTransform.localPosition;	//현재 카메라 위치
		Vector3 value = Vector3.zero;						//이동 거리
		
		value.x = cPos.x + deltaPositionX;			//x변경
		value.y = cPos.y + deltaPositionY;			//y변경
		value.z = cPos.z;
		
		isEnableXPosition = true;
		isEnableYPosition = true;
		
		if(map == null) {
			return value;
		}

		if(deltaPositionX > 0)		//이동 방향 : 왼쪽
		{
			float right_x = map.boundaryTileRight.transform.position.x;		//마지막 위치
			
			// For example, current x 10, delta 5 and right boundary 12: 15 passes 12, so x stays
			// at 10 and isEnableXPosition becomes false.
			if(right_x < value.x) {
				isEnableXPosition = false;
				value.x = cPos.x;
			}
		} else if(deltaPositionX < 0)	//이동 방향 : 오른쪽
		{
			float left_x = map.boundaryTileLeft.transform.position.x;
			
			if(left_x > value.x) {
				isEnableXPosition = false;
				value.x = cPos.x;
			}
		}
		
		if(deltaPositionY < 0)		//이동 방향 : 위
		{
			float bottom_y = map.boundaryTileBottom.transform.position.y;		//시작 위치
			
			if(bottom_y > value.y) {
				isEnableYPosition = false;
				value.y = cPos.y;
			}
		} else if(deltaPositionY > 0)	//이동 방향 : 아래
		{
			float top_y = map.boundaryTileTop.transform.position.y;			//시작 위치
			
			if(top_y < value.y) {
				isEnableYPosition = false;
				value.y = cPos.y;
			}
		}
		
		return value;
	}
	
	/// <summary>
	/// The request is ignored while a shake or zoom runs. A running move is finished first. The
	/// level is passed to UtilFunc.MinMax with 0 and the last index of cameraShakeAmount as bounds
	/// before it is used as an index. The float.MaxValue default means the time is taken from
	/// cameraShakeTime for that level.
	/// </summary>
	public void ShakeCamera(int shakeLevel, float shaketime = float.MaxValue) {
		if (isShaking || isZooming) //지진이 발생중이라면 return;
			return;
		
		if (isMoving) {
			this.FinalizeTween();
		}
		
		shakeLevel = UtilFunc.MinMax(0, shakeLevel, GameRule.instance.cameraShakeAmount.Length - 1);

		instance.isShaking = true;
		
		if (UtilFunc.IsEqualFloat(shaketime,float.MaxValue) == true)
			shaketime = GameRule.instance.cameraShakeTime[shakeLevel];

		iTween.ShakePosition(gameObject, iTween.Hash(
			"amount", GameRule.instance.cameraShakeAmount[shakeLevel],
			"time", shaketime,
			"oncomplete", "OnCompleteShaking",
			"oncompletetarget", gameObject));
	}

	void OnCompleteShaking() {
		isShaking = false;
	}

	public void SetCameraGameEventActive(bool isAct) {
		isEventActive = isAct;
	}

	/// <summary>
	/// Destroys both cached components and clears the statics, so later accesses search the scene
	/// again.
	/// </summary>
	public static void Dispose() {
		if (_camera != null) {
			UtilFunc.Destroy(_camera);
			_camera = null;
		}

		if (_instance != null) {
			UtilFunc.Destroy(_instance);
			_instance = null;
		}
	}
	
	public void DirectionTag() {
		StartCoroutine("ExecuteDirectionTag");
	}
	
	/// <summary>
	/// Waits one frame, then plays cameraTagZoom in order. Each entry except the last zooms to its
	/// factor and waits its duration and delay. The last entry zooms back to the size recorded
	/// here. An empty list plays no zoom. The turn controller is told to undo the tag event only
	/// after the whole sequence.
	/// </summary>
	IEnumerator ExecuteDirectionTag() {
		yield return null;
		
		instance.FinalizeTween();
		
		float currentCamerasize = instance.orthoSize;
		
		for(int i = 0;i < GameRule.instance.cameraTagZoom.Count;++i) {
			CameraZoomInfo zoomInfo = GameRule.instance.cameraTagZoom[i];
			
			if(i + 1 == GameRule.instance.cameraTagZoom.Count) {
				Zoom(currentCamerasize, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
			} else {
				Zoom(zoomInfo.zoomFactor, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
				
				if(zoomInfo.delayTime > 0) {
					yield return new WaitForSeconds(zoomInfo.delayTime);
				}
			}
		}
		
		GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoMercenaryTagEvent);
	}
	
	public void DirectionAwakeningAttackEnd() {
		StartCoroutine("ExecuteDirectionAwakeningAttackEnd");
	}
	
	IEnumerator ExecuteDirectionAwakeningAttackEnd() {
		// Marking the effect first keeps isSkillZooming true for the whole sequence, including the
		// early exit below.
		instance.SkillEffectHasCameraAction(true);
		
		instance.FinalizeTween();
		float currentCamerasize = instance.orthoSize;
		
		// Entry 0 gives the zoom-in and entry 1 gives the duration of the zoom back, so fewer than
		// two entries end the sequence at once.
		if(GameRule.instance.awakeningAttackZoom.Length < 2) {
			instance.SkillEffectHasCameraAction(false);
			
			yield break;
		}
		
		CameraZoomInfo startCameraZoomInfo = GameRule.instance.awakeningAttackZoom[0];
		instance.SetOrthoSize(startCameraZoomInfo.zoomFactor);
				
		Vector3 startPos = instance.cameraTransform.position;
		float shakeTimeCount = 0f;
		// The curve runs until its last key's time. Time advances at deltaTime times the time
		// scale, so with a last key of 0.5 and a scale of 2 the bob lasts about 0.25 s.
		float shakeTime = GameRule.instance.cameraAwakeningAttackShakeCurve.keys[GameRule.instance.cameraAwakeningAttackShakeCurve.length - 1].time;

		while(shakeTimeCount < shakeTime) {
			float curveValue = GameRule.instance.cameraAwakeningAttackShakeCurve.Evaluate(shakeTimeCount);
			
			float moveYPosition = curveValue * GameRule.instance.cameraAwakeningAttackShakeYPosition;
			
			// Only y moves, by the curve value times the configured height, from the position
			// captured before the loop. The camera is put back at that position afterwards.
			instance.cameraTransform.position = new Vector3(startPos.x, startPos.y + moveYPosition, startPos.z);
			
			shakeTimeCount += Time.deltaTime * GameRule.instance.cameraAwakeningAttackShakeTimeScale;
			yield return null;
		}
		
		instance.cameraTransform.position = startPos;
		
		CameraZoomInfo restoreCameraZoomInfo = GameRule.instance.awakeningAttackZoom[1];
		Zoom(currentCamerasize, restoreCameraZoomInfo.duration);

		if(restoreCameraZoomInfo.duration > 0) {
			yield return new WaitForSeconds(restoreCameraZoomInfo.duration);
		}

		instance.SkillEffectHasCameraAction(false);
	}
	
	public void DirectionCounterAttack() {
		StartCoroutine("ExecuteDirectionCounterAttack");
	}
	
	/// <summary>
	/// Same step pattern as ExecuteDirectionTag over cameraCounterAttackZoom, but without any
	/// turn-control change at the end.
	/// </summary>
	IEnumerator ExecuteDirectionCounterAttack() {
		yield return null;
		
		instance.FinalizeTween();
		float currentCamerasize = instance.orthoSize;
		
		for(int i = 0;i < GameRule.instance.cameraCounterAttackZoom.Count;++i) {
			CameraZoomInfo zoomInfo = GameRule.instance.cameraCounterAttackZoom[i];
			
			if(i + 1 == GameRule.instance.cameraCounterAttackZoom.Count) {
				Zoom(currentCamerasize, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
			} else {
				Zoom(zoomInfo.zoomFactor, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
				
				if(zoomInfo.delayTime > 0) {
					yield return new WaitForSeconds(zoomInfo.delayTime);
				}
			}
		}
	}

	/// <summary>
	/// Any running skill sequence is ended and restored first. The first cameraSkillZoom entry
	/// whose skillId list contains the id is used, and only if it has at least one zoom step. It
	/// returns true only when a sequence was started.
	/// </summary>
	public bool BeginSkillDircect(int skillId) {
		EndCurrentSkillDirect();	// 강제 초기화.
		
		SkillCameraZoomInfo targetCameraZoomInfo = null;
		foreach(SkillCameraZoomInfo zoomInfo in GameRule.instance.cameraSkillZoom) {
			if(zoomInfo.skillId == null)
				continue;
			
			if(zoomInfo.skillId.Exists(e => e == skillId)) {
				targetCameraZoomInfo = zoomInfo;
				break;
			}
		}
		
		if(targetCameraZoomInfo != null) {
			int countZoom = targetCameraZoomInfo.skillZoom != null ? targetCameraZoomInfo.skillZoom.Count : 0;
			if(countZoom > 0) {
				this._curSkillZoomDirection =new SkillCameraZoomDirection();
				// The current zoom and time scale are saved so that both the last step and
				// EndCurrentSkillDirect can restore them.
				_curSkillZoomDirection.orgOrthoSize = instance.orthoSize;
				_curSkillZoomDirection.orgTimeScale = Time.timeScale;
				_curSkillZoomDirection.zoomInfo = targetCameraZoomInfo;
			}
		}
		
		if(_curSkillZoomDirection != null) {	// 생성되었다면.
			StartCoroutine("CoProcessSkillDirect");
			return true;
		}		
		
		return false;
	}
	
	public void SkillEffectHasCameraAction(bool isflag) {
		this.IsEffectCameraAction = isflag;
	}
	
	IEnumerator CoProcessSkillDirect() {
		yield return null;

		//이동하는 알고리즘에 문제 있어서,. 일단 위치 바로 선정해서 이동 시킴.
		//하지만 그렇게 해도 1프레임 이동하는 문제가 있어서, yield처리룰 함.
		//처음 메트릭스는 이동시키지 않고.
		
		if(Global.IsValidValue(_curSkillZoomDirection.zoomInfo.mapTileName))
		{
			GameMapTile tileObject = GameStage.currentMap.FindTileWithText(_curSkillZoomDirection.zoomInfo.mapTileName);
			if(tileObject != null)
			{
				Hashtable table = new Hashtable();
				
				Vector3 targetPosition = new Vector3(tileObject.transform.localPosition.x, 
				    tileObject.transform.localPosition.y, 0);
				
				table.Add("islocal",true);			
				table.Add("position",targetPosition);
				
				iTween.MoveTo(instance.gameObject, table);
				yield return null;
			}
		}
		
		// Steps follow the same pattern as the tag sequence: each step except the last zooms to
		// its factor and waits, and the last zooms back to the saved size.
		for(int i=0; i < _curSkillZoomDirection.zoomInfo.skillZoom.Count; ++i)
		{
			CameraZoomInfo zoomInfo = _curSkillZoomDirection.zoomInfo.skillZoom[i];
			bool isLastStep = i + 1 == _curSkillZoomDirection.zoomInfo.skillZoom.Count;
			if(isLastStep) {
				Zoom(_curSkillZoomDirection.orgOrthoSize, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
			} else {
				Zoom(zoomInfo.zoomFactor, zoomInfo.duration);
				
				if(zoomInfo.duration > 0) {
					yield return new WaitForSeconds(zoomInfo.duration);
				}
				
				if(zoomInfo.delayTime > 0) {
					yield return new WaitForSeconds(zoomInfo.delayTime);
				}
			}

			// 연출 여기에 넣음.
			if(i == _curSkillZoomDirection.zoomInfo.impactSeq) {
				// Zoom In 후 Time Scale 세팅외. zoom out 까지.
				Zoom(GameRule.instance.criticalZoonInMultiple, GameRule.instance.criticalZoonInTime);
				yield return new WaitForSeconds(GameRule.instance.criticalZoonInTime);
				
				Time.timeScale = GameRule.instance.criticalTimeScale;
				// WaitForSeconds runs on scaled time, so multiplying by the scale keeps the hold
				// at criticalTimeKeepTime real seconds. For example, a scale of 0.2 and a keep
				// time of 1 wait 0.2 scaled seconds, which is one real second.
				yield return new WaitForSeconds(GameRule.instance.criticalTimeKeepTime * GameRule.instance.criticalTimeScale);
				Time.timeScale = _curSkillZoomDirection.orgTimeScale;

				Zoom(isLastStep ? _curSkillZoomDirection.orgOrthoSize : zoomInfo.zoomFactor
					, GameRule.instance.criticalZoonOutTime);
				yield return new WaitForSeconds(GameRule.instance.criticalZoonOutTime);		
			}
		}
		
		// The coroutine is already ending here, so it passes false and skips stopping itself.
		EndCurrentSkillDirect (false);
	}
	
	/// <summary>
	/// Does nothing when no sequence is active. Otherwise it cancels tweens, restores the saved
	/// zoom and time scale, and clears the direction so isSkillZooming can turn false.
	/// </summary>
	public void EndCurrentSkillDirect(bool isStopCoroutine = true) {

		if( _curSkillZoomDirection != null ) {
			if (isStopCoroutine)
				StopCoroutine("CoProcessSkillDirect");

			StopTween ();
			SetOrthoSize (_curSkillZoomDirection.orgOrthoSize);

			Time.timeScale = _curSkillZoomDirection.orgTimeScale;
		
			_curSkillZoomDirection = null;
		}
	}
	
	/// <summary>
	/// Returns tk2d's uniform pixel scale for fitting the native resolution into the target one.
	/// For native 1280x720 (aspect 1.78) on a 1024x768 target (aspect 1.33), the target is
	/// narrower, so the factor is 1024/1280 = 0.8 on both axes.
	/// </summary>
	static Vector2 Gettk2dCameraScale() {
		Vector2 result = Vector2.one;
		float pixelFactor = 1.0f;
		float cameraAspect = tkCamera.NativeResolution.x / tkCamera.NativeResolution.y;
		float windowAspect = tkCamera.TargetResolution.x / tkCamera.TargetResolution.y;
		
		if (windowAspect < cameraAspect) {
			// Width is going to be pillarboxed
			pixelFactor = tkCamera.TargetResolution.x / tkCamera.NativeResolution.x;
		} else {
			// Height is going to be letterboxed
			pixelFactor = tkCamera.TargetResolution.y / tkCamera.NativeResolution.y;
		}
		result.Set(pixelFactor, pixelFactor);
		return result;
	}
	
	/// <summary>
	/// Returns world units per native pixel. An orthographic size of 3.6 with a native height of
	/// 720 gives 7.2/720 = 0.01, and 100 pixels per meter also gives 0.01.
	/// </summary>
	static float Gettk2dCameraOrthoSize(){
		float result = tkCamera.CameraSettings.orthographicSize;
		switch (tkCamera.CameraSettings.orthographicType) 
		{
		case tk2dCameraSettings.OrthographicType.OrthographicSize:
			result = (2.0f * tkCamera.CameraSettings.orthographicSize) / tkCamera.nativeResolutionHeight;
			break;
		case tk2dCameraSettings.OrthographicType.PixelsPerMeter:
			result = 1.0f / tkCamera.CameraSettings.orthographicPixelsPerMeter;
			break;
		}
		return result;
	}

	public void StartTouchCamera() {
		// Must run at the start of a gesture, because GetMovePosition measures every drag from
		// this world position.
		startTouchCamerapos = this.transform.position; //viewport position
	}
	
	/// <summary>
	/// Shifts the starting camera's screen point opposite to the finger, then converts it back to
	/// world space. A finger moving 50 px right moves the point 50 px left, so the scene follows
	/// the finger. The returned value is meant for SetPositionForSwipe.
	/// </summary>
	public Vector2 GetMovePosition(Vector2 gestureStartposition, Vector2 gesturePosition) {

		Vector2 screenpos = camera.WorldToScreenPoint(startTouchCamerapos); //screen position 
		
		screenpos.x += gestureStartposition.x - gesturePosition.x;
		screenpos.y += gestureStartposition.y - gesturePosition.y;
		
		return camera.ScreenToWorldPoint(screenpos);
	}

	public static void ActionShakeCamera(float fTime, Vector3 vAmout)
	{
		if (instance.isMoving) return;
		if (instance.isShaking) return; 

		// isEventActionCompleted is true while this shake runs and is cleared by
		// OnCompleteActionShake. Unlike ShakeCamera, the request is dropped while a move runs
		// instead of finishing the move.
		instance.isEventActionCompleted = true;
		instance.isShaking = true;

		iTween.ShakePosition(instance.gameObject, iTween.Hash(
			"amount", vAmout,
			"time", fTime,
			"oncomplete", "OnCompleteActionShake",
			"oncompletetarget", instance.gameObject));
	}

	void OnCompleteActionShake() {
		isEventActionCompleted = false;
		isShaking = false;
	}

	public void UpdateCameraOrthoSizeScale(float tweenScale) {
		// Stopping by name first means only the latest target is eased toward.
		StopCoroutine("IEUpdateCameraOrthoSizeScale");

		StartCoroutine("IEUpdateCameraOrthoSizeScale", tweenScale);
	}
	
	IEnumerator IEUpdateCameraOrthoSizeScale(float tweenScale){	
		
		while(true){
			yield return null;
			
			// Each frame, iTween.FloatUpdate eases the zoom toward tweenScale at speed 3 through
			// the orthoSize setter. The loop ends once the zoom is within 0.01 of the target.
			this.SetOrthoSize(iTween.FloatUpdate(this.orthoSize, tweenScale, 3.0f));
			
			float orthosize = Mathf.Abs(this.orthoSize - tweenScale);
			
			if(orthosize <= 0.010f)
				break;
		}
	}
}
