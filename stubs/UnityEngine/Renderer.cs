// Stand-in for UnityEngine's Renderer: what draws an object, with its materials and bounds. Drawing itself is not
// done; the materials and settings keep their values. Reading material/materials gives this renderer its own copies
// first, as Unity does (written from the game's calls).
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private Material[] m_Materials = new Material[0];
		private bool ownCopies;
		private MaterialPropertyBlock propertyBlock;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { SetFirst(value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				MakeOwnCopies();
				return sharedMaterial;
			}
			set { SetFirst(value); }
		}

		public Material[] materials
		{
			get
			{
				MakeOwnCopies();
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}

		/// <summary>The world box around the shown mesh; an empty box at the object's position without one.</summary>
		public Bounds bounds
		{
			get
			{
				Mesh mesh = shownMesh;
				if (mesh == null)
					return new Bounds(transform.position, Vector3.zero);
				Bounds local = mesh.bounds;
				Vector3 lo = local.min;
				Vector3 hi = local.max;
				Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z);
					world.Encapsulate(new Bounds(transform.TransformPoint(corner), Vector3.zero));
				}
				return world;
			}
		}

		/// <summary>Values that override the materials' for this renderer only; null clears them.</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			propertyBlock = properties == null ? null : properties.Copy();
		}

		/// <summary>The mesh this renderer shows, if any.</summary>
		internal virtual Mesh shownMesh
		{
			get { return null; }
		}

		private void SetFirst(Material value)
		{
			if (m_Materials.Length == 0)
				m_Materials = new Material[1];
			m_Materials[0] = value;
		}

		private void MakeOwnCopies()
		{
			if (ownCopies)
				return;
			ownCopies = true;
			for (int i = 0; i < m_Materials.Length; i++)
			{
				if (m_Materials[i] != null)
					m_Materials[i] = new Material(m_Materials[i]);
			}
		}
	}
}
