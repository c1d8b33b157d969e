/*
 * Runs camera zoom and shake sequences for skill effects. For each animation clip,
 * CameraActionBySkillData stores parallel arrays of zoom, wait and shake settings kept at one
 * shared length. PlayActionDirecting starts either a coroutine that steps through the selected
 * clip's entries or a fixed zoom. A completed sequence zooms back to the passed camera size and
 * clears GameCamera's skill camera-action flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Index i across the six arrays is one step of a clip's sequence, and _directingData keeps one of
/// these per animation clip.
/// </summary>
[System.Serializable]
public class CameraActionBySkillData
{
	[SerializeField]	float[]		_zoomInoutSize;
	[SerializeField]	float[]		_zooInoutTime;
	[SerializeField]	float[]		_waitTime;
	
	[SerializeField]	bool[]		_IsShaking;
	[SerializeField]	int[]		_shakeLevel;
	[SerializeField]	float[]		_shakingTime;
	
	[SerializeField][HideInInspector]	float		_restoreTime;
	
	
	[HideInInspector][SerializeField]	int		_dataLen = 0;
	
	public CameraActionBySkillData()
	{
		// Each missing array gets one zero or false entry, so a new instance describes a single
		// step; only the zoomInoutSize branch sets _dataLen to 1.
		if(  zoomInoutSize == null)
		{
			zoomInoutSize = new float[1];
			_dataLen = 1;
		}
		if( zooInoutTime == null )
			zooInoutTime = new float[1];
		
		if(waitTime == null)
			waitTime = new float[1];
		
		if(IsShaking == null)
			IsShaking = new bool[1];
		
		if(shakeLevel == null)
			shakeLevel = new int[1];
		
		if(shakingTime == null)
			shakingTime = new float[1];
	}
	
	public float[] zoomInoutSize
	{
		get{	return _zoomInoutSize;	}
		set{	_zoomInoutSize = value;	}
	}
	public float[] zooInoutTime
	{
		get{	return _zooInoutTime;	}
		set{	_zooInoutTime = value;	}
	}
	public float[] waitTime
	{
		get{	return _waitTime;	}
		set{	_waitTime = value;	}
	}
	public bool[] IsShaking
	{
		get{	return _IsShaking;	}
		set{	_IsShaking = value;	}
	}
	public int[] shakeLevel
	{
		get{	return _shakeLevel;	}
		set{	_shakeLevel = value;	}
	}
	public float[] shakingTime
	{
		get{	return _shakingTime;	}
		set{	_shakingTime = value;	}
	}
	public float restoreTime
	{
		get{	return _restoreTime;	}
		set{	_restoreTime = value;	}
	}
	
	public int dataLen 
	{
		get{ return _dataLen; }
	}
	
	/// <summary>
	/// Resizes all six arrays to newLen and keeps the leading entries: growing from 2 to 3 keeps
	/// both steps and appends a zero, unshaken step, while shrinking from 3 to 1 keeps only the
	/// first.
	/// </summary>
	public void ChangeDataLength(int newLen)
	{
		_dataLen = newLen;
		float[] newArr = new float[dataLen];
		zoomInoutSize = CopyData<float>(zoomInoutSize, newArr); 
		
		newArr = new float[dataLen];
		zooInoutTime = CopyData<float>(zooInoutTime, newArr); 
		
		newArr = new float[dataLen];
		waitTime = CopyData<float>(waitTime, newArr); 
		
		bool[] newbools = new bool[dataLen];
		IsShaking = CopyData<bool>(IsShaking, newbools); 
		
		int[]  newints = new int[dataLen];
		shakeLevel = CopyData<int>(shakeLevel, newints); 
		
		newArr = new float[dataLen];
		shakingTime = CopyData<float>(shakingTime, newArr); 
	}
	
	//src 를 dest로 복사
	public T[] CopyData<T>(T[] src, T[] dest)
	{
		// Copies the shorter of the two lengths from the start, so a 3-element src into a
		// 1-element dest copies only src[0]; dest is returned so the caller can assign it
		// directly.
		if(src.Length > dest.Length)
			System.Array.Copy(src, dest, dest.Length);
		else
			System.Array.Copy(src, dest,  src.Length);
		
		return dest;
	}
}
public class CameraActionBySkill : MonoBehaviour
{
	[HideInInspector][SerializeField] CameraActionBySkillData[] _directingData;
	
	bool _IsCameraAction = false;
	
	public CameraActionBySkillData[] directingData
	{
		get{ return _directingData; }
		set{ _directingData = value; }
	}
	
	public bool IsCameraAction
	{
		get{	return _IsCameraAction;	}
	}
	
	IEnumerator ZoomInOutCamera(int aniClip, GameMapTile assetTile, float currentCameraSize)
	{
		_IsCameraAction = true;
		
		yield return null;
		
		bool IsAct = true;
		
		if(directingData == null) {
			IsAct = false;
		}
			
		int iActionCount = 0;
		// A dataLen of 0 runs no step and goes straight to the restore.
		int iActionTotalCount = IsAct ? directingData[aniClip].dataLen : 0;
		if(IsAct && iActionTotalCount <= 0)
		{
			IsAct = false;
			_IsCameraAction = false;
			GameCamera.instance.SkillEffectHasCameraAction(false);
			GameCamera.Zoom(currentCameraSize, directingData[aniClip].restoreTime, 0);
		}
		while(IsAct)
		{
			// A step zooms to its size over its zoom time and waits its wait time, then, if
			// marked, shakes and waits the full shake time; a wait of 1 and a shake time of 0.5
			// make the step last 1.5 seconds.
			GameCamera.Zoom(directingData[aniClip].zoomInoutSize[iActionCount], directingData[aniClip].zooInoutTime[iActionCount], 0);
			
			yield return new WaitForSeconds(directingData[aniClip].waitTime[iActionCount]);
			
			if(directingData[aniClip].IsShaking[iActionCount])
			{
				GameCamera.instance.ShakeCamera( directingData[aniClip].shakeLevel[iActionCount], directingData[aniClip].shakingTime[iActionCount]);
				yield return new WaitForSeconds( directingData[aniClip].shakingTime[iActionCount] );
			}
			
			iActionCount++;
			// After the last step the camera returns, over restoreTime, to the size captured when
			// the sequence started.
			if(iActionCount >= iActionTotalCount)
			{
				_IsCameraAction = false;
				GameCamera.instance.SkillEffectHasCameraAction(false);
				
				GameCamera.Zoom(currentCameraSize, directingData[aniClip].restoreTime, 0);
				break;
			}
		}
	}
	
	/// <summary>
	/// With no data or aniclip -1, only Ifrit, Ares, Athena and Angel get a fixed zoom; other
	/// skills get none and the camera action flag is cleared again.
	/// </summary>
	public void PlayActionDirecting(LordActiveSkillIndex skillType, int aniclip, GameMapTile assetTile, float currentCameraSize)
	{
		// Raised before dispatch; the default case lowers it again at once, while the started
		// sequences lower it when they finish.
		GameCamera.instance.SkillEffectHasCameraAction(true);
		
		if(directingData == null || aniclip == -1) {
			
			switch(skillType)
			{
			case LordActiveSkillIndex.Ifrit:
				{
					StartCoroutine(GuildZoomInOutCamera(assetTile, currentCameraSize));
					break;
				}
				
			case LordActiveSkillIndex.Ares:
			case LordActiveSkillIndex.Athena:
			case LordActiveSkillIndex.Angel:
				{
					StartCoroutine(OtherZoomInOutCamera(assetTile, currentCameraSize));
					break;
				}
			default:
				{
					GameCamera.instance.SkillEffectHasCameraAction(false);
					break;
				}
			}
		}
		else {
			StartCoroutine(ZoomInOutCamera(aniclip, assetTile, currentCameraSize));
		}
	}
	
	/// <summary>
	/// Crystal skills ignore aniclip and the stored data and always run the fixed 1.3 zoom
	/// sequence.
	/// </summary>
	public void PlayActionDirecting(CrystalSkillEffectId skillType, int aniclip, GameMapTile assetTile, float currentCameraSize)
	{
		GameCamera.instance.SkillEffectHasCameraAction(true);
		StartCoroutine(OtherZoomInOutCamera(assetTile, currentCameraSize));
	}
	
	/// <summary>
	/// Unlike the other overloads, this one leaves GameCamera's skill camera-action flag as it is
	/// before starting the data sequence.
	/// </summary>
	public void PlayActionDirecting(int aniclip, GameMapTile assetTile, float currentCameraSize)
	{
		StartCoroutine(ZoomInOutCamera(aniclip, assetTile, currentCameraSize));
	}
	
	IEnumerator GuildZoomInOutCamera(GameMapTile assetTile, float currentCameraSize)
	{
		yield return null;

		_IsCameraAction = true; 
		GameCamera.Zoom(1.25f, 0.5f, 0);
		
		yield return new WaitForSeconds(3.7f);
		
	
		GameCamera.Zoom(currentCameraSize, 0.2f, 0);
		
		GameCamera.instance.SkillEffectHasCameraAction(false);
		_IsCameraAction = false;
	}
	
	IEnumerator OtherZoomInOutCamera(GameMapTile assetTile, float currentCameraSize)
	{
		yield return null;

		_IsCameraAction = true;
		GameCamera.Zoom(1.3f, 0.2f, 0);
		
		yield return new WaitForSeconds(3.5f);
		
		GameCamera.Zoom( currentCameraSize, 0.01f, 0);
		GameCamera.instance.SkillEffectHasCameraAction(false);
		
		_IsCameraAction = false;
	}
	
	public void OnDestroy()
	{
		// Destroying the component stops its coroutines, so an unfinished sequence never restores
		// the zoom; the zoom is set to 1.75 at once instead, and GameCamera.instance is
		// null-checked before the flag is cleared.
		if(IsCameraAction) {
			GameCamera.Zoom(1.75f, 0.0f, 0);
		}
		
		if(null != GameCamera.instance)
			GameCamera.instance.SkillEffectHasCameraAction(false);
	}
}
