// Stand-in for HOTween's PlugVector3Path: moves a Vector3 from its value at the tween's start
// through the given points, along straight lines or a curve through them, at an even speed
// (written from the game's calls).
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] path;
		readonly PathType pathType;
		Vector3[] points;
		float[] lengths;
		float totalLength;

		public PlugVector3Path(Vector3[] p_path, PathType p_type)
		{
			path = p_path;
			pathType = p_type;
		}

		/// <summary>
		/// The path starts at the value the tween finds when it starts.
		/// </summary>
		internal void Begin(Vector3 start)
		{
			points = new Vector3[path.Length + 1];
			points[0] = start;
			path.CopyTo(points, 1);
			lengths = new float[points.Length - 1];
			totalLength = 0f;
			for (int i = 0; i < lengths.Length; ++i)
			{
				lengths[i] = Vector3.Distance(points[i], points[i + 1]);
				totalLength += lengths[i];
			}
		}

		internal Vector3 Evaluate(float t)
		{
			if (lengths.Length == 0)
			{
				return points[0];
			}
			// Finds the segment that holds this share of the whole length.
			float distance = t * totalLength;
			int segment = 0;
			while (segment < lengths.Length - 1 && distance > lengths[segment])
			{
				distance -= lengths[segment];
				++segment;
			}
			float u = lengths[segment] > 0f ? distance / lengths[segment] : 1f;
			Vector3 p1 = points[segment];
			Vector3 p2 = points[segment + 1];
			if (pathType == PathType.Linear)
			{
				return p1 + (p2 - p1) * u;
			}
			// Catmull-Rom through the points; the ends repeat their end point.
			Vector3 p0 = points[Mathf.Max(segment - 1, 0)];
			Vector3 p3 = points[Mathf.Min(segment + 2, points.Length - 1)];
			float u2 = u * u;
			float u3 = u2 * u;
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
		}
	}
}
