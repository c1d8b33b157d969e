// Stand-in for UnityEngine's Camera: its settings, and the projection between world and screen for an orthographic
// or a perspective camera over the whole screen (Screen.width x Screen.height pixels, origin bottom left; the camera
// looks along its transform's forward) (written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] private bool m_Orthographic;
		[SerializeField] private float m_OrthographicSize = 5f;
		/// <summary>Vertical view angle in degrees, when perspective.</summary>
		[SerializeField] private float m_FieldOfView = 60f;
		[SerializeField] private float m_NearClipPlane = 0.3f;
		[SerializeField] private float m_FarClipPlane = 1000f;
		[SerializeField] private int m_CullingMask = -1;
		[SerializeField] private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] private float m_Depth;
		[SerializeField] private Color m_BackgroundColor = new Color(0.19f, 0.30f, 0.47f, 0f);

		/// <summary>The enabled cameras of active objects, lowest depth first.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled)
						cameras.Add(c);
				}
				cameras.Sort((a, b) => a.m_Depth.CompareTo(b.m_Depth));
				return cameras.ToArray();
			}
		}

		public static int allCamerasCount
		{
			get { return allCameras.Length; }
		}

		public bool orthographic
		{
			get { return m_Orthographic; }
			set { m_Orthographic = value; }
		}

		/// <summary>Half the view's height in world units, when orthographic.</summary>
		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public float nearClipPlane
		{
			get { return m_NearClipPlane; }
			set { m_NearClipPlane = value; }
		}

		public float farClipPlane
		{
			get { return m_FarClipPlane; }
			set { m_FarClipPlane = value; }
		}

		/// <summary>The layers it shows, one bit per layer.</summary>
		public int cullingMask
		{
			get { return m_CullingMask; }
			set { m_CullingMask = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		/// <summary>Drawing order: lower depth draws first.</summary>
		public float depth
		{
			get { return m_Depth; }
			set { m_Depth = value; }
		}

		public Color backgroundColor
		{
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}

		/// <summary>Screen pixels (x, y) and z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			float halfWidth = halfHeight * Aspect();
			return new Vector3((local.x / halfWidth + 1f) * 0.5f * Screen.width,
				(local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
		}

		/// <summary>The screen point as a fraction of the screen (0..1 from the bottom left), z the distance in front.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 screen = WorldToScreenPoint(position);
			return new Vector3(Screen.width == 0 ? 0f : screen.x / Screen.width,
				Screen.height == 0 ? 0f : screen.y / Screen.height, screen.z);
		}

		/// <summary>The world point at screen pixels (x, y), z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeightAt(position.z);
			float halfWidth = halfHeight * Aspect();
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth,
				(position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The ray from the near plane through screen pixels (x, y).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			Vector3 direction = m_Orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, direction);
		}

		private float Aspect()
		{
			return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
		}

		/// <summary>Half the height the view covers at that distance.</summary>
		private float HalfHeightAt(float distance)
		{
			if (m_Orthographic)
				return m_OrthographicSize;
			return distance * (float)System.Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
		}
	}
}
