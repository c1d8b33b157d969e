/*
 * Pans a background object inside a ±50 local-unit square, tints a foreground material, and clamps
 * the zoom of a tk2dCamera. Panning works in two ways: UpdateLocalPosition(float, float) applies
 * scaled drag deltas at once, and UpdateLocalPosition(Transform, Transform) starts the IEMoveState
 * coroutine, which steps the position each frame. Both paths share the localpos and moveSpeed
 * fields. ForeGroundInit must run before SetForeGroundChangeColor for the tint to take effect, and
 * Start must find the camera before CameraZoomUpdate is used.
 */
using UnityEngine;
using System.Collections;

public class BackgroundManager : MonoBehaviour
{
	#region [== Variable]
	
	private float targetDis;
	private Vector3 localpos = Vector3.one;
	private Vector3 localMovtoDir = Vector3.one;
	/// <summary>
	/// Each path resets this value: drag panning sets it to 0.075 per unit of delta, and the
	/// coroutine sets it to 0.15 per frame.
	/// </summary>
	private float moveSpeed = 0.075f;
	private tk2dCamera backgroundCam;
	private Material foreGoundMat;

	#endregion

	
	public void ForeGroundInit( GameObject forgroundGo)
	{
		foreGoundMat = forgroundGo.GetComponent<MeshRenderer>().material;
	}
	
	public void SetForeGroundChangeColor( Color color )
	{
		// The tint is applied only after ForeGroundInit has cached a material, but the object is
		// activated either way.
		if( foreGoundMat != null )
		{
			 foreGoundMat.SetColor("_TintColor", color);
		}
		gameObject.SetActive( true );
	}
	
	public void Awake()
	{
	}

	public void Start()
	{
		if( GameStage.instance != null )
		{
			// The camera stays null if GameStage.instance is missing, and CameraZoomUpdate depends
			// on it.
			backgroundCam = GameStage.instance.gameObject.GetComponentInChildren<tk2dCamera>();
			gameObject.SetActive( true );
		}
	}
	

	public void UpdateLocalPosition( float deltaX, float deltaY )
	{
		Transform tr = transform;

		moveSpeed = 0.075f;
		localpos = tr.localPosition;
		// The background moves against the drag. For example, deltaX 100 shifts x by -7.5, and the
		// result is then clamped to [-50, 50].
		localpos.x -= deltaX * moveSpeed;
		localpos.y -= deltaY * moveSpeed;

		localpos.x = localpos.x > 50f ? 50f : localpos.x;
		localpos.x = localpos.x < -50f ? -50f: localpos.x;
		localpos.y = localpos.y > 50f ? 50f : localpos.y;
		localpos.y = localpos.y < -50f ? -50f : localpos.y;
		tr.localPosition = localpos;
	}

	public void UpdateLocalPosition(Transform originTrans, Transform targetTrans)
	{
		localpos = transform.localPosition;
		// The signs differ between axes: x is origin minus target, while y is target minus origin.
		// IEMoveState subtracts on positive y, so the background moves opposite to the
		// origin-to-target direction on both axes.
		localMovtoDir.x = originTrans.localPosition.x - targetTrans.localPosition.x;
		localMovtoDir.y = targetTrans.localPosition.y - originTrans.localPosition.y;
		localMovtoDir.z = 0f;
		localMovtoDir = localMovtoDir.normalized;
		targetDis = Vector2.Distance(originTrans.localPosition, targetTrans.localPosition);

		// The move is stopped by name before it is restarted, so only one move runs at a time; the
		// string overload of StopCoroutine only stops coroutines started by name.
		StopCoroutine("IEMoveState");
		StartCoroutine("IEMoveState");
	}

	IEnumerator IEMoveState()
	{
		bool IsFinMovSide = false;
		bool IsFinMovUpDown = false;
		bool IsMoveToUpDown = false;
		bool IsMoveToSide = false;
		Vector2 firstpos = localpos;
		float distanceX = 0;
		float distanceY = 0;


		moveSpeed = 0.15f;

		// An axis whose direction component is under 0.1 in magnitude is treated as already
		// finished.
		if (localMovtoDir.x >= 0.1f || localMovtoDir.x <= -0.1f)
		{
			IsMoveToSide = true;
		}
		
		if (localMovtoDir.y >= 0.1f || localMovtoDir.y <= -0.1f)
		{
			IsMoveToUpDown = true;
		}
		
		// The step limit per axis comes from the distance: 1000 gives 20 units, about 134 frames
		// at 0.15; 100 gives 2, raised to 5; 3000 gives 60, capped at 50.
		targetDis = targetDis / 50f;

		if( targetDis >= 50f)
			targetDis = 50f;
		if( targetDis <= 5f)
			targetDis = 5f;

		while (true)
		{
			if (IsMoveToSide)
			{
				if (localMovtoDir.x < 0)
				{
					localpos.x -= moveSpeed;
				}
				else if (localMovtoDir.x > 0)
				{
					localpos.x += moveSpeed;
				}
				
				// The square root of the square is the absolute x offset from the start position.
				distanceX = Mathf.Sqrt( ( localpos.x - firstpos.x ) * ( localpos.x - firstpos.x ) );
				if ( distanceX >= targetDis)
				{
					IsFinMovSide = true;
				}
			}
			else
			{
				IsFinMovSide = true;
			}
			
			if (IsMoveToUpDown)
			{
				if (localMovtoDir.y < 0)
				{
					localpos.y += moveSpeed;
				}
				else if (localMovtoDir.y > 0)
				{
					localpos.y -= moveSpeed;
				}
			
				distanceY = Mathf.Sqrt( ( localpos.y - firstpos.y ) * ( localpos.y - firstpos.y ) );
				if (distanceY >=targetDis )
				{
					IsFinMovUpDown = true;
				}
			}
			else
			{
				IsFinMovUpDown = true;
			}
			localpos.x = localpos.x > 50f ? 50f : localpos.x;
			localpos.x = localpos.x < -50f ? -50f : localpos.x;
			localpos.y = localpos.y > 50f ? 50f : localpos.y;
			localpos.y = localpos.y < -50f ? -50f : localpos.y;
			// Reaching the ±50 edge ends that axis even if the step limit was not met, so the loop
			// cannot keep pushing against the clamp.
			if (Mathf.Abs(localpos.x) >= 50f)
				IsFinMovSide = true;
			if (Mathf.Abs(localpos.y) >= 50f)
				IsFinMovUpDown = true;

			transform.localPosition = localpos;
			if (IsFinMovSide && IsFinMovUpDown)
			{
				break;
			}
			yield return null;
		}
	}
	
	public void CameraZoomUpdate(float delta)
	{
		backgroundCam.ZoomFactor += delta;

		// The zoom is held within [3.8, 4.5] whatever the size of the delta.
		if( backgroundCam.ZoomFactor <= 3.8f)
			backgroundCam.ZoomFactor = 3.8f;
		if (backgroundCam.ZoomFactor >= 4.5f)
			backgroundCam.ZoomFactor = 4.5f;
	}

	public void ReleaseBackGround()
	{
		foreGoundMat = null;
		renderer.sharedMaterial = null;
	}

}
