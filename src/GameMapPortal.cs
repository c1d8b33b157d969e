/*
 * Portal decoration that records its linked portal both as a serialized reference and as Y, Z, X
 * grid indices. Setting linkedPortal parses those indices from the target's object name, and
 * clearing it resets all three to Global.Infinite. Reading linkedPortal refreshes the reference
 * from GameStage.currentMap at the stored indices when that cell exists, so the indices win over
 * the cached reference. The lifecycle overrides only call the base class.
 */
using UnityEngine;


	[AddComponentMenu("VALRITO/Portal")]
	public class GameMapPortal : GameMapDecoration {
		/// <summary>
		/// 是否关闭关联（关联双向的，如果开启，单开则不生效）
		/// </summary>
		[SerializeField]
		private bool _IsClosedLink;

		public bool IsClosedLink{
			get{
				return _IsClosedLink;
			}
			set{
				_IsClosedLink = value;
			}
		}

		/// <summary>
		/// 关联谁
		/// </summary>
		[SerializeField]
		private GameMapPortal _linkedPortal;

		public GameMapPortal linkedPortal{
			get{
				// The map indexer takes Y, Z, X in that order. If there is no current map or that
				// cell is null, the last cached reference is returned unchanged.
				if(GameStage.currentMap != null && GameStage.currentMap[_LinkIndexY,_LinkIndexZ,_LinkIndexX] != null){
					_linkedPortal = GameStage.currentMap[_LinkIndexY,_LinkIndexZ,_LinkIndexX].GetComponent<GameMapPortal>();
				}
				return _linkedPortal;
			}
			set{
				_linkedPortal = value;
				if(_linkedPortal != null){
					// The name is split on hyphens and fields 1 to 3 are read as Y, Z, X. For
					// example, "x-2-0-5" gives Y=2, Z=0, X=5. Fewer than four fields, or a
					// non-numeric field, makes indexing or int.Parse throw.
					string[] _splits = _linkedPortal.name.Split(new char[]{'-'});
					_LinkIndexY = int.Parse(_splits[1]);
					_LinkIndexZ = int.Parse(_splits[2]);
					_LinkIndexX = int.Parse(_splits[3]);
				}else{
					_LinkIndexY = _LinkIndexZ = _LinkIndexX = Global.Infinite;
				}
			}
		}

		/// <summary>
		/// 关联城墙的X索引
		/// </summary>
		[SerializeField]
		private int _LinkIndexX = Global.Infinite;

		public int LinkIndexX{
			get{
				return _LinkIndexX;
			}
			set{
				_LinkIndexX = value;
			}
		}

		/// <summary>
		/// 关联城墙的Y索引
		/// </summary>
		[SerializeField]
		private int _LinkIndexY = Global.Infinite;

		public int LinkIndexY{
			get{
				return _LinkIndexY;
			}
			set{
				_LinkIndexY = value;
			}
		}

		/// <summary>
		/// 关联城墙的Z索引
		/// </summary>
		[SerializeField]
		private int _LinkIndexZ = Global.Infinite;

		public int LinkIndexZ{
			get{
				return _LinkIndexZ;
			}
			set{
				_LinkIndexZ = value;
			}
		}


		/// <summary>
		/// 是否有关联的城墙，如果不是主城链接，地图编辑器用该变量来判断是否编辑关联点
		/// </summary>
		/// <value><c>true</c> if this instance is has linked tile; otherwise, <c>false</c>.</value>
		public bool IsHasLinkedTile{
			get{
				// Any single index that differs from Global.Infinite counts as linked, so a partly
				// set link returns true.
				if(_LinkIndexX !=  Global.Infinite || _LinkIndexY != Global.Infinite || _LinkIndexZ != Global.Infinite){
					return true;
				}
				return false;
			}
		}

		public GameMapTile tile{
			get{
				// The tile is looked up on every access and is not cached.
				return this.gameObject.GetComponent<GameMapTile>();
			}
		}


		protected override void Awake ()
		{
			base.Awake ();

		}
		protected override void Start ()
		{
			base.Start ();
		}
		protected override void OnEnable ()
		{
			base.OnEnable ();
		}
		protected override void OnDisable()
		{
			base.OnDisable ();
				
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			
		}
		protected override void Update ()
		{
			base.Update ();
		}
	}
