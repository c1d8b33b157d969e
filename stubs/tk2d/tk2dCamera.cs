// Stand-in for 2D Toolkit's tk2dCamera: sizes the GameObject's orthographic Camera from the native
// resolution, the screen and the zoom factor, as tk2d lays out its view (written from the game's
// calls).
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();
	[SerializeField] float zoomFactor = 1f;

	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;

	public tk2dCameraSettings CameraSettings
	{
		get { return cameraSettings; }
	}

	/// <summary>The Camera that draws this view to the screen (the one on this object).</summary>
	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}

	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}

	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>
	/// Larger is closer in: the view shows 1/ZoomFactor of the native area.
	/// </summary>
	public float ZoomFactor
	{
		get { return zoomFactor; }
		set
		{
			zoomFactor = value;
			ApplyToCamera();
		}
	}

	void Update()
	{
		ApplyToCamera();
	}

	// The native view is fitted to the screen (letterboxed or pillarboxed, by the tighter axis),
	// so the camera's half height is half the screen height in native pixels, in world units.
	void ApplyToCamera()
	{
		Camera cam = ScreenCamera;
		if (cam == null)
		{
			return;
		}
		float unitsPerPixel = cameraSettings.orthographicType == tk2dCameraSettings.OrthographicType.PixelsPerMeter
			? 1f / cameraSettings.orthographicPixelsPerMeter
			: 2f * cameraSettings.orthographicSize / nativeResolutionHeight;
		Vector2 target = TargetResolution;
		float pixelFactor = Mathf.Min(target.x / nativeResolutionWidth, target.y / nativeResolutionHeight);
		cam.orthographic = true;
		cam.orthographicSize = target.y / pixelFactor * unitsPerPixel * 0.5f / zoomFactor;
	}
}
