/*
 * Builds and queries an isometric map of stacked floors of GameMapTile objects. GameMapInit must
 * run first: it collects the tile children of each floor into a [y,z,x] array and destroys empty
 * ones. From that array it derives a byte grid per floor for PathFinderFast, plus the
 * occupation-tile lists, the portal lists and the list of floor-2 positions. Most lookups go
 * through the bounds-checked indexer and return null before initialisation. OnDisable drops these
 * structures and the cached static parent. Other methods turn indices into positions and draw
 * depth, swap tiles with HOTween tweens, tint spawn tiles, count occupation progress and give the
 * camera its bounds from the outermost tiles.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using System.Drawing;

public class GameMap : MonoBehaviour {

	public enum RotationType
	{
		Left    = 0,
		Right   = 1,
	}

	/// <summary>
	/// Floor index whose non-empty tiles GameMapInit records in HasTiles; InitMapTiles and
	/// SpawnAdvantageForPlayer only visit those positions.
	/// </summary>
	private const int enableFloor = 2;
	
	/// <summary>
	/// 한층 Y방향 offset
	/// </summary>
	private const float FloorOffset = -10.0f;
	
	private const float FloorInputOffset = 0.5f;
	
	private const float FloorBase = 0;
	
	/// <summary>
	/// 바닥 이름의 앞부분
	/// </summary>	
	private static readonly string FloorNameHeader = "Floor";
	
	/// <summary>
	/// 타일 이미지 내의 top과 타일 file 내의 값이 차이가 나서 고치기 위해서 offset을 구함
	/// </summary>
	public static Vector3	TileComponentOffset = Vector3.zero;
		
	public enum InputComponentDisplayMode
	{
		Normal      = 0,
		Hovered     = 1,
		Selected    = 2,
		Transparency= 3,
		/// <summary>
		/// Holds 4, the number of modes listed before it.
		/// </summary>
		MaxNum          ,
	}

	#region GameObject
	[SerializeField]
	private GameObject	_boundaryTileTop;
	
	[SerializeField]
	private GameObject	_boundaryTileBottom;
	
	[SerializeField]
	private GameObject	_boundaryTileLeft;
	
	[SerializeField]
	private GameObject	_boundaryTileRight;
	
	/// <summary>
	/// Filled by GameMapInit in [y,z,x] order, with the first index as the floor; positions without
	/// a non-empty tile stay null.
	/// </summary>
	private GameMapTile[,,]	tiles;	// GameMapTile
	#endregion
	
	#region Vairable
	[SerializeField]

	private int	_mapWidth = 7;
	
	public int mapWidth
	{
		get
		{
			return this._mapWidth;
		}
		set
		{
			this._mapWidth = value;
		}
	}
		
	[SerializeField]
	private int	_mapLength = 7;
	
	public int mapLength
	{
		get
		{
			return this._mapLength;
		}
		set
		{
			this._mapLength = value;
		}
	}
	
	[SerializeField]
	private int	_mapHeight = 1;

	public int mapHeight
	{
		get
		{
			return this._mapHeight;
		}
		set
		{
			this._mapHeight = value;
		}
	}
	
	[SerializeField]
	private int	_blockWidth = 128;
	
	public int blockWidth
	{
		get
		{
			return this._blockWidth;
		}
		set
		{
			this._blockWidth = value;
		}
	}

	[SerializeField]
	private int	_blockLength = 82;

	public int blockLength
	{
		get
		{
			return this._blockLength;
		}
		set
		{
			this._blockLength = value;
			this.RecalculateTileComponentOffset();
		}
	}
	

	[SerializeField]
	private int	_blockHeight = 40;

	public int blockHeight
	{
		get
		{
			return this._blockHeight;
		}
		set
		{
			this._blockHeight = value;
			this.RecalculateTileComponentOffset();
		}
	}

	/// <summary>
	/// With the defaults 82 and 40 this is 82 * 1.5 + 40 = 163.
	/// </summary>
	public int blockMaxHeight
	{
		get
		{
			return (int)(this.blockLength * 1.5f + this.blockHeight);
		}
	}

	private float _blockSlopeAngle = -1f;
	/// <summary>
	/// Cached on first read, while the -1 start value counts as invalid for Global.IsInvalidValue;
	/// the value is taken from GameStage.currentMap's block sizes.
	/// </summary>
	public float blockSlopeAngle
	{
		get
		{
			if(Global.IsInvalidValue(this._blockSlopeAngle))
			{
				// With 82 / 128 = 0.64, acos gives about 50.2 degrees, so the stored angle is
				// about -(90 - 50.2) = -39.8 degrees; Min keeps the ratio within the valid acos
				// range.
				this._blockSlopeAngle = Mathf.Min(1f, (float)GameStage.currentMap.blockLength / (float)GameStage.currentMap.blockWidth);
				this._blockSlopeAngle = -(90 - Mathf.Acos(this._blockSlopeAngle) * Mathf.Rad2Deg);	
			}
			
			return this._blockSlopeAngle;
		}
	}
	
	public GameObject boundaryTileTop
	{
		get
		{
			return this._boundaryTileTop;
		}
		set
		{
			this._boundaryTileTop = value;
		}
	}

	public GameObject boundaryTileBottom
	{
		get
		{
			return this._boundaryTileBottom;
		}
		set
		{
			this._boundaryTileBottom = value;
		}
	}

	public GameObject boundaryTileLeft
	{
		get
		{
			return this._boundaryTileLeft;
		}
		set
		{
			this._boundaryTileLeft = value;
		}
	}

	public GameObject boundaryTileRight
	{
		get
		{
			return this._boundaryTileRight;
		}
		set
		{
			this._boundaryTileRight = value;
		}
	}
	
	/// <summary>
	/// Argument order is floor, row, column, the same as the array; any index outside the map size,
	/// or a call before GameMapInit, yields null instead of throwing.
	/// </summary>
	public GameMapTile this[int y, int z, int x]
	{
		get
		{
			if(this.tiles == null)
			{
				return null;
			}
			
			if(y < 0 || y >= this.mapHeight ||
			   z < 0 || z >= this.mapLength ||
			   x < 0 || x >= this.mapWidth)
			{
				return null;
			}
			
			
			return this.tiles[y,z,x];
		}
	}
	
	private PathPoint[]		_HasTiles;
	/// <summary>
	/// One entry per non-empty tile on floor enableFloor, sized and filled during GameMapInit.
	/// </summary>
	public  PathPoint[]		HasTiles
	{
		 get { return this._HasTiles; }	
	}
	
	public static Transform _parent;
    /// <summary>
    /// Static cache of the map's parent transform, found through FindObjectOfType on first use and
    /// reset by OnDisable so the next map looks it up again.
    /// </summary>
    public static Transform parent
    {
		get
		{
			if(_parent == null)
	        {
	            GameMap map = FindObjectOfType(typeof(GameMap)) as GameMap;
	            if(map != null)
	            {
	                _parent = map.transform.parent;
	            }
	        }
	
	        return _parent;
		}
    }
	
	public List<GameMapPortal>[] portals
	{
		get { return this._portals; }
	}
	
	public List<GameMapTile>[] occupyTiles
	{
		get { return this._occupyTiles; }
	}
	
	//점령지
	private List<GameMapPortal>[]		_portals;
	private List<GameMapTile>[]			_occupyTiles;
	
	public OccupyProcess				OccupyProcessOfTiles
	{
		get { return this._OccupyProcessOfTiles; }	
	}
	
	public List<GameMapTile> switchedTiles
	{
		get
		{
			return this._switchedTiles;
		}
	}
	
	public List<GameMapTile> TypeChangedTiles
	{
		get
		{
			return this._TypeChangedTiles;
		}
	}
	
	//for Creature Spawn
	public List<GameMapTile> unableToSpawnTiles = new List<GameMapTile>();
	
	public List<TileColorInfo> unabltToSpawnCreatureProprty = new List<TileColorInfo>();
	
	#endregion
	
	#region Private Variable
	/// <summary>
	/// Cell values: 0 is blocked or has no tile, 1 is walkable, 255 marks IsPropsMapObjMoving, 254
	/// marks IsPropPlayerNotMoveable. Each floor's array is square and padded to a power of two,
	/// and cells outside the map stay 0.
	/// </summary>
	private byte[][,]				pathGridwithHeight;		//!< 이동지역정보 높이가 다른것이 있을경우 인덱스(층수) 를 두어서 Value ( 1 , 0 ) 의 이차원 배열을 가진다.
	private int 					_gridLength;			//!< 이동지역정보 .Z 축
	/// <summary>
	/// Both grid sizes hold the same power of two; for a 7 by 7 map both are 8.
	/// </summary>
	private int						_gridWidth;				//!< 이동지역정보 .X 축
	
	/// <summary>
	/// Built on floor 0's grid; FindPath swaps in the start tile's floor before each search.
	/// </summary>
	private PathFinderFast			pathFinder;				//!< 길찾기정보
	
	private OccupyProcess			_OccupyProcessOfTiles;
	private List<GameMapTile>		_switchedTiles;
	private List<GameMapTile>		_TypeChangedTiles;
	
	/// <summary>
	/// Written by RecalculateTileComponentOffset, which only the blockLength and blockHeight
	/// setters call; with 82 and 40 it becomes -((41 + 40) * 0.5) = -40.5.
	/// </summary>
	public  float					TileComponentHeightOffset;
	#endregion
	
	#region Public Functions
	public string MakeFloorName(int indexY)
	{
		return string.Format("{0}-{1}", GameMap.FloorNameHeader, indexY);
	}
	
	/// <summary>
	/// Tiles on a later diagonal (larger z + x) always get a larger depth, and the floor only
	/// orders tiles within one diagonal; with mapHeight 3, tile (1,2,3) gets (1 + 5 * 3) * 10 =
	/// 160.
	/// </summary>
	public int GetDepthOfTile(int indexY, int indexZ, int indexX)
	{
		return (indexY + (indexZ + indexX) * this.mapHeight) * 10;
	}
	
	public Vector3 GetLocalPosition(int indexY, int indexZ, int indexX)
	{
		return this.GetLocalPositionOfTile(indexY, indexZ, indexX);
	}
	
	/// <summary>
	/// X and Y place the tile on the isometric diamond, shifted so the map is centred, and Z is the
	/// depth scaled by -0.001. With a 7 by 7 by 1 map of 128 by 82 by 40 blocks, tile (0,0,0) lands
	/// at x 0 and y 287 + 20.25 = 307.25.
	/// </summary>
	private Vector3 GetLocalPositionOfTile(int indexY, int indexZ, int indexX)
	{
		float halftTileLength = this.blockLength * 0.5f;
		float unitTileHeight = halftTileLength + this.blockHeight;
		
		// Each floor is raised by half a block length plus the block height (81 by default); the
		// last term centres the stack vertically around the map's height.
		float increaseHeight = indexY * unitTileHeight + unitTileHeight * 0.75f - this.mapHeight * unitTileHeight * 0.5f;
		
		return new Vector3
		(
			this.mapWidth * this.blockWidth * -0.25f + this.mapLength * this.blockWidth * 0.25f + indexX * this.blockWidth * 0.5f + indexZ * this.blockWidth * -0.5f,
			this.mapWidth * this.blockLength * 0.25f + this.mapLength * this.blockLength * 0.25f + indexX * this.blockLength * -0.5f + indexZ * this.blockLength * -0.5f + increaseHeight,
			this.GetDepthOfTile(indexY, indexZ, indexX) * -0.001f
		);
	}
	
	private bool HasGameTile(int indexY, int indexZ, int indexX)
	{
		return this.GetGameTile(indexY, indexZ, indexX) != null;
	}
	
	/// <summary>
	/// Works only from the child hierarchy and names, with no use of the tiles array, so it can run
	/// before GameMapInit.
	/// </summary>
	private GameMapTile GetGameTile(int indexY, int indexZ, int indexX)
	{
		string floorName = this.MakeFloorName(indexY);
		string tileName = GameMapTile.MakeTileName(indexY, indexZ, indexX);
		
		foreach (Transform child in this.transform)
		{
			if (child.name == floorName)
			{
				foreach (Transform grandChild in child)
				{
					if (grandChild.name == tileName)
					{
						return grandChild.GetComponent<GameMapTile>();
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Scans from the highest floor down and returns the first slot that has a tile or ground
	/// sprite, or null if none of the floors in that column has one.
	/// </summary>
	public GameMapTile GetTopTile(int indexZ, int indexX)
	{
		for (int i = this.mapHeight - 1; i >= 0 ; --i)
		{
			GameMapTile t = this[i, indexZ, indexX];
			if(t != null)
			{
				if( t.tile != null || t.ground != null)
				{
					return t;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Expects "y-z-x"; any other part count gives null, and a non-numeric part makes int.Parse
	/// throw. The lookup goes through GameStage.currentMap rather than this instance.
	/// </summary>
	public GameMapTile GetMapTileOnTheMap(string tileString)
	{
		GameMapTile mapTile = null;
		
		string[] convertLocation = tileString.Split('-');
		if(convertLocation.Length != 3)
		{
	        mapTile = null;
		}
		else
		{
			int indexY = int.Parse(convertLocation[0]);
			int indexZ = int.Parse(convertLocation[1]);
			int indexX = int.Parse(convertLocation[2]);
			
			mapTile = GameStage.currentMap.GetMapTileOnTheMap(indexY, indexZ, indexX);
		}
		
		return mapTile;
	}

	/// <summary>
	/// An array slot that has neither a tile nor a ground sprite counts as no tile here.
	/// </summary>
	public GameMapTile GetMapTileOnTheMap(int indexY, int indexZ, int indexX)
	{
		GameMapTile t = this[indexY, indexZ, indexX];
		if(t != null)
		{
			if( t.tile != null || t.ground != null)
			{
				return t;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Checkerboard parity: (z 1, x 2) sums to 3 and is odd.
	/// </summary>
	private bool IsOdd(int indexZ, int indexX)
	{
		return !((indexX + indexZ) % 2 == 0);
		
	}
	
	/// <summary>
	/// The offset is half of one floor's height and is also stored in the static
	/// TileComponentOffset shared by all maps.
	/// </summary>
	private void RecalculateTileComponentOffset()
	{
		this.TileComponentHeightOffset = -((this.blockLength * 0.5f + this.blockHeight) * 0.5f);
		GameMap.TileComponentOffset = new Vector3(0.0f, this.TileComponentHeightOffset, 0.0f);
	}
	
	public bool HasUpperTile(GameMapTile tile)
	{
		if(tile == null || tile.indexY >= this.mapHeight - 1)
		{
			return false;
		}
		
		// Reads the array directly rather than through the indexer, so GameMapInit must have run
		// and the tile's z and x must lie inside the map.
		GameMapTile t = this.tiles[tile.indexY + 1, tile.indexZ, tile.indexX];
		if(t == null)
		{
			return false;
		}
		
		return t.tile != null || t.ground != null;
	}
	
	public GameMapTile GetTileInFrontOf(Character host, int offset)
	{
		if (host == null) return null;
		if(host.DropOut == true)
		{
			return null;
		}
		
		DirectionType dir = host.assets.direction;
		
		// Only the four diagonal facings move the lookup; for FrontRight with offset 1, offsetX is
		// 1 and the tile looked up sits at indexZ - 1 with the same indexX.
		int offsetX = dir == DirectionType.FrontRight? offset : dir == DirectionType.BackLeft? -offset : 0;
		int offsetZ = dir == DirectionType.FrontLeft? offset : dir == DirectionType.BackRight? -offset : 0;
		
		return this.GetMapTileOnTheMap(host.assets.tile.indexY, host.assets.tile.indexZ - offsetX, host.assets.tile.indexX - offsetZ);
	}
	
	public void SetCurrentProcessOfOccupyTile(GameCampType camptype)
	{ }
	

	
	public bool IsWholeOccupyTilePlayers()
	{
		return this.GetPlayersOccupyTileCount() >= this._OccupyProcessOfTiles.wholeOcuppyCount ? true : false;
	}
	
	/// <summary>
	/// Totals tiles owned by the Player camp over every floor's occupation list.
	/// </summary>
	public int GetPlayersOccupyTileCount()
	{
		int playersOccupyCount = 0;
		
		for(int i =0; i < this.occupyTiles.Length ; i++)
		{
			for(int j =0; j < this.occupyTiles[i].Count ; j++)
			{
				if(this.occupyTiles[i][j].occupyType == GameCampType.Player)
				{
					playersOccupyCount++;
				}
			}
		}
		
		return playersOccupyCount++;
	}
	
	/// <summary>
	/// Returns the one occupation tile not owned by the Player, or null when there is none or when
	/// two or more remain.
	/// </summary>
	private GameMapTile GetLastOccupyTile()
	{
		int nonPlayersOccupyCount = 0;
		GameMapTile nonOccupyGameMapTile = null;
		
		for(int i =0; i < this.occupyTiles.Length ; i++)
		{
			for(int j =0; j < this.occupyTiles[i].Count ; j++)
			{
				if(this.occupyTiles[i][j].occupyType == GameCampType.Player)
				{
					continue;
				}
				else
				{
					nonPlayersOccupyCount++;
					nonOccupyGameMapTile = this.occupyTiles[i][j];
					if(nonPlayersOccupyCount > 1)
					{
						return null;
					}
				}
			}
		}
		
		return nonOccupyGameMapTile;
	}
	
	//PlayersOccupyCount와 StatusAttack OccupyTileCount를 가지고 현재 점령지를 차지할 다른 캐릭터들을 공격받을지 정한다.
	public bool IsOccupyTileAfterLastAttack()
	{
		// With wholeOcuppyCount 3 and the player holding 2, one tile remains and the checks go on;
		// holding 1 leaves 2 and returns false at once.
		int occupyPlayerCount = this.OccupyProcessOfTiles.wholeOcuppyCount - this.GetPlayersOccupyTileCount();
		//첫번째 Occupy 공격이 끝나야 한다.
		if(occupyPlayerCount > 1)
		{
			return false;
		}
		
		Camp currentCamp = GameStage.instance.opponentCamp;
		Character currentMemebr = GameStage.instance.currentMember;
		if(currentMemebr == null)
		{
			return false;
		}
		
		if(currentMemebr.DropOut == true)
		{
			return false;
		}
		
		if(currentCamp != null)
		{
			if(currentCamp.Count <= 0)
			{
				return false;
			}
			
			// An opponent camp with no members has already returned false; every member must be
			// dead for isAllDead to stay true.
			bool isAllDead = true;
			for(int i = 0; i < currentCamp.Count; i++)
			{
				if(currentCamp[i].stats.IsDead() == true)
				{
					continue;
				}
				
				isAllDead = false;
				break;
			}
			
			// The result is true only when the current member stands on the single tile still not
			// held by the Player.
			if(isAllDead == true)
			{
				GameMapTile curTL = currentMemebr.assets.tile;
				GameMapTile noTL = this.GetLastOccupyTile();
				if(noTL == null)
				{
					return false;
				}
				
				if(curTL.IsEqualTile(noTL))
				{
					return true;
				}
			}
		}
		
		return false;
		
	}
	
	
	#region GameMap class's life cycle

	private	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	#endregion
		
	/// <summary>
	/// Releases every structure built by GameMapInit, so the indexer returns null and GameMapInit
	/// must run again before pathfinding or occupation queries.
	/// </summary>
	private void OnDisable()
	{
		if(this.tiles != null)
		{
			for(int i = 0; i < this.mapHeight; i++)
			{
				for(int j = 0; j < this.mapLength;j++)
				{
					for(int k = 0; k < this.mapWidth; k++)
					{
						if(this.tiles[i,j,k] != null)
						{
							this.tiles[i,j,k] = null;
						}
					}
				}
			}
		}
		
		this.tiles = null;
		// Clearing the static cache makes the parent property search the scene again for whichever
		// map is active next.
		GameMap._parent = null;
		this._HasTiles = null;
		this.pathGridwithHeight = null;
		
		if(this._portals != null)
		{
			for(int i = 0;i < this._portals.Length; i++)
			{
				if(this._portals[i] != null)
				{
					this._portals[i].Clear();
				}
			}
			this._portals = null;
		}
		
		if(this._occupyTiles != null)
		{
			for( int i = 0;i < this._occupyTiles.Length;i++)
			{
				if(this._occupyTiles[i] != null)
				{
					this._occupyTiles[i].Clear();
				}
			}
			this._occupyTiles = null;
		}

		if(this._switchedTiles != null)
		{
			this._switchedTiles.Clear();
			this._switchedTiles = null;
		}
		
		if(this._TypeChangedTiles != null)
		{
			this._TypeChangedTiles.Clear();
			this._TypeChangedTiles = null;
		}
	}
	
	/// <summary>
	/// The first pass fills the tile array, the second builds per-floor grids and lists from it,
	/// and then the occupation total, pathfinder and camera bounds are set up.
	/// </summary>
	public void GameMapInit()
	{
		int portalCount = 0;
		this.tiles = new GameMapTile[this.mapHeight, this.mapLength, this.mapWidth];
		
		foreach(Transform floor in this.transform)
		{
			// Looping from the last child down keeps the remaining child indices valid if a
			// destroyed child leaves the list during the loop.
			for(int i = floor.childCount - 1; i >= 0; i--)
			{
				Transform fc = floor.GetChild(i);
				if(fc != null)
				{
					GameMapTile t = fc.GetComponent<GameMapTile>();
					if(t != null)
					{
						if(t.isEmpty == true)
						{
							UtilFunc.Destroy(fc.gameObject);
						}
						else
						{
							// Despite its name, portalCount here counts non-empty floor-2 tiles
							// and sets the size of HasTiles.
							if(t.indexY == GameMap.enableFloor)
							{
									portalCount++;
							}
							
							t.SetSkillData();

							this.tiles[t.indexY, t.indexZ, t.indexX] = t;
						}
					}
				}
			}
		}
		
		//길찾기는 정방향으로 찾아야해서 uint 로 0,0 -> 1,1 -> .... 뒤로는 갈 수없어 현재 Map이 2 x 3 이면 x >= 3 || Z >= 3 으로 해버리는 문제가 발생! 칸은 20칸까지이기 때문에 2^4 == 16 < 20 < 32 == 2^ 5 적은값을 큰값으로 balancing 해줍니다. zzz 
		// Block으로 구성되고 있기에 이렇게 앞으로 Block의 형태나 갯수가 바뀌더라도 pathGridwithHeight 이 터지지 않게 하게 해줬지만 맵 사이즈가 너무 크다면 또 다른 문제가 발생할 수 있지 않을까 생각이 든다.
		int sizeExpansion = (int) Mathf.Pow(2,	Mathf.Ceil(Mathf.Log(this.mapLength, 2)));	// 1. mapLength 의 Log2 값을
															// 2. 올림처리해서 		지수로 만들어서
															// 3. 다시 2^로 만든다.
		int sizeExpansion2 = (int) Mathf.Pow(2,	Mathf.Ceil(Mathf.Log(this.mapWidth, 2)));
		
		// mapLength and mapWidth are each rounded up to a power of two and the larger one is used
		// for both grid sides, so the grid is square; a 5 by 12 map gets 16 by 16.
		int BigExpansion = 0;
		if(sizeExpansion > sizeExpansion2)
		{
			BigExpansion = sizeExpansion;
		}
		else
		{
			BigExpansion = sizeExpansion2;
		}
		
		this._gridLength = this._gridWidth = BigExpansion;

		this.pathGridwithHeight	= new byte[this.mapHeight][,];
		this._portals			= new List<GameMapPortal>[this.mapHeight];
		this._occupyTiles		= new List<GameMapTile>[this.mapHeight];
		
		// The counter is reused as the write position while HasTiles is filled in the loop below.
		this._HasTiles			= new PathPoint[portalCount];
		portalCount = 0;
										
		// Init tile data
		int kCount =	5;
		for(int y = 0; y < this.mapHeight; y++)
		{
			this._portals[y]		= new List<GameMapPortal>();
			this._occupyTiles[y]	= new List<GameMapTile>();
			
			// New byte arrays start at 0, so padded cells beyond the map stay blocked.
			this.pathGridwithHeight[y] = new byte[BigExpansion, BigExpansion];
			for(int z = 0; z < this.mapLength; z++)
			{
				for(int x = 0; x < this.mapWidth; x++)
				{
					if(this.tiles[y,z,x] == null)
					{
						this.pathGridwithHeight[y][z,x] = (byte)0;
					}
					else
					{
						// AI 보드
						if(y == GameMap.enableFloor)
						{
							this._HasTiles[portalCount].X = x;
							this._HasTiles[portalCount].Z = z;
							this._HasTiles[portalCount].Y = y;
							portalCount++;
						}
						
						//점령지
						if(this.tiles[y,z,x].forOccupation == true)
						{
							this._occupyTiles[y].Add(this.tiles[y,z,x]);
							
							// A tile whose sprite name is longer than 13 characters and ends in
							// "01" starts as owned by System0; other occupation tiles keep their
							// occupyType.
							tk2dSprite spirite = this.tiles[y,z,x].tile.GetComponent<tk2dSprite>();
							string spriteTilename = spirite.CurrentSprite.name;
							if(spriteTilename.Length > 13)
							{
								spriteTilename = spriteTilename.Remove(0, spriteTilename.Length - 2);
								if(spriteTilename.Equals("01") == true)
								{
	                                this.tiles[y, z, x].InitOccupyType(GameCampType.System0);
								}
							}
							else
							{
							}
						}
						//포탈
						if(this.tiles[y,z,x].portal != null)
						{
							this._portals[y].Add(this.tiles[y,z,x].portal);
						}
						this.pathGridwithHeight[y][z,x] = (byte)1;
						
						// Arrays of another length are replaced by a five-entry array that copies
						// the old values, so entries added this way start false.
						if(this.tiles[y, z, x].generalProps.Length != kCount)
						{
							bool[] oldArr = this.tiles[y, z, x].generalProps;
							this.tiles[y, z, x].generalProps = new bool[kCount];
							for(int i = 0; i < oldArr.Length; i++)
							{
								this.tiles[y, z, x].generalProps[i] = oldArr[i];
							}
						}
						// These checks run in order and each later one overwrites the earlier one,
						// so 254 wins over 255, which wins over 0 or 1.
						if(this.tiles[y, z, x].IsPropsMoving == false)
						{
							this.pathGridwithHeight[y][z ,x] = (byte)0;
						}
						
						if(this.tiles[y, z, x].IsPropsMapObjMoving == true)
						{
							this.pathGridwithHeight[y][z ,x] = (byte)255;
						}
						
						if(this.tiles[y, z, x].IsPropPlayerNotMoveable== true)
						{
							this.pathGridwithHeight[y][z ,x] = (byte)254;
						}
					}
				}
			}
		}
		
		if(this._occupyTiles != null)
		{
			for(int i =0; i<this._occupyTiles.Length;i++)
			{
				if(this._occupyTiles[i].Count > 0)
				{
					// The occupation total only grows here; IsWholeOccupyTilePlayers and
					// IsOccupyTileAfterLastAttack compare player-owned counts against it.
					this._OccupyProcessOfTiles.wholeOcuppyCount += this._occupyTiles[i].Count;
				}
			}
		}
		
		this._switchedTiles		= new List<GameMapTile>();
		
		this._TypeChangedTiles	= new List<GameMapTile>();
		
		// The search uses Manhattan distance with no diagonal steps and is capped at 3000 for
		// SearchLimit.
		this.pathFinder = new PathFinderFast(this.pathGridwithHeight[0]);
		this.pathFinder.Formula		= HeuristicFormula.Manhattan;
		this.pathFinder.Diagonals	= false;
		this.pathFinder.HeavyDiagonals	= false;
		this.pathFinder.HeuristicEstimate	= 2;
		this.pathFinder.PunishChangeDirection	= true;
		this.pathFinder.TieBreaker			= false;
		this.pathFinder.SearchLimit			= 3000;
		this.pathFinder.ReopenCloseNodes	= true;
		this.pathFinder.DebugProgress = false;
		this.pathFinder.DebugFoundPath = false;
		
		// Camera bounds are computed only when no top boundary tile has been assigned in the
		// inspector.
		if(this.boundaryTileTop == null)
		{
			this.SaveTilesOfBoundary();
		}
	}
	
	public void StartGame()
	{
	}
	
	/// <summary>
	/// Recomputes each tile's position, depth and name from its stored indices, for use after block
	/// sizes or map dimensions change.
	/// </summary>
	public void UpdateTileHeight()
	{
		foreach(Transform floor in this.transform)
		{
			foreach(Transform tileObject in floor.transform)
			{
				GameMapTile t = tileObject.GetComponent<GameMapTile>();
				if(t == null)
				{
					continue;
				}
				
				int indexY = t.indexY;
				int indexZ = t.indexZ;
				int indexX = t.indexX;
				
				Vector3 localPosition = this.GetLocalPositionOfTile(indexY, indexZ, indexX);
				
				t.MoveToOtherTile(localPosition,
								  indexY,
								  indexZ,
								  indexX,
								  this.GetDepthOfTile(indexY, indexZ, indexX),
								  GameMapTile.MakeTileName(indexY, indexZ, indexX));
			}
		}
	}
	
	public void UpdateTileDepth()
	{
		foreach(Transform floor in this.transform)
		{
			// Takes the last character of the floor name as a digit ('0' is 48), so "Floor-2"
			// moves that floor to z 2 * -10 = -20; only single-digit floor indices are read
			// correctly.
			int currentGameFloorBegin = (int) floor.name[floor.name.Length - 1] - 48;
			floor.localPosition = new Vector3(0.0f, 0.0f, 0.0f + currentGameFloorBegin * GameMap.FloorOffset);

			foreach(Transform t in floor)
			{
				GameMapTile gameMapTile = t.GetComponent<GameMapTile>();
				if(gameMapTile != null)
				{
					t.localPosition = this.GetLocalPositionOfTile(gameMapTile.indexY, gameMapTile.indexZ, gameMapTile.indexX);
					gameMapTile.UpdateTileDepth(this.mapHeight, GameMap.FloorOffset);
				}
			}
		}
	}

	public void ClearAllMarks()
	{
		for(int y = 0; y <=  this.mapHeight; y++)
		{
			for(int z = 0; z < this.mapLength; z++)
			{
				for(int x = 0; x < this.mapWidth; x++)
				{
					// The indexer turns positions that are out of range or hold no tile into null,
					// and those are skipped.
					GameMapTile tile = this[y, z, x];
					if (tile == null) continue;
					
					tile.ClearTileColor();
					tile.ClearTileMark(true);
					tile.ClearTileEffect(true);
				}
			}
		}
	}
	
	public void ResumeGame()
	{
	}
	
	/// <summary>
	/// Only upper bounds are checked, against the padded path grid size (8 for a 7 by 7 map) rather
	/// than mapLength or mapWidth.
	/// </summary>
	public bool IsTileIndexCheck(GameMapTile tile)
	{
		if(this._gridLength <= tile.indexZ ||
		 	this._gridWidth <= tile.indexX ||
		 	this.mapHeight <= tile.indexY)
		{
			return false;
		}
		
		return true;
	}
	
	public GameMapTile FindTileWithText(string tilename, TilePropertyEvent property)
	{
		GameMapTile setTile = this.FindTileWithText(tilename);
		if(setTile != null)
		{
			setTile.eventProps = property;
		}
		
		return setTile;
	}
	
	/// <summary>
	/// Null or empty names return null before any parsing.
	/// </summary>
	public GameMapTile FindTileWithText(string tilename)
	{
		if(tilename == null)
		{
			return null;
		}
		
		if(tilename == string.Empty)
		{
			return null;
		}
		
		// Needs exactly four '-'-separated parts: the first is ignored and the rest are floor, row
		// and column.
		string[] tmp = tilename.Split('-');
		if(tmp.Length != 4)	//0.작동 체크
		{
			return null;
		}
		
		PathPoint tilepoint = new PathPoint();

		tilepoint.Y = int.Parse(tmp[1]);
		tilepoint.Z = int.Parse(tmp[2]);
		tilepoint.X = int.Parse(tmp[3]);
		GameMapTile findTile = this[tilepoint.Y, tilepoint.Z, tilepoint.X];
		if(findTile != null)
		{
			return findTile;
		}
		else
		{
			// Fallback for positions missing from the array: it finds the floor child named with
			// two '-' parts whose second part equals the floor index. If several match, the last
			// one wins, and a tile is then matched by its full name.
			int indexY = 0;
			string[] buffer;
			Transform frontTile = null;
			
			foreach(Transform t in this.transform)
			{
				if(t == null)
				{
					continue;
				}
				
				buffer = t.name.Split('-');
				if(buffer.Length != 2)
				{
					continue;
				}
				
				indexY = int.Parse(buffer[1]);
				if(indexY == tilepoint.Y)
				{
					frontTile = t;
				}
			}
			if(frontTile == null)
			{
				return null;
			}
			
			foreach(Transform t in frontTile)
			{
				if(t.name == tilename)
				{
					GameMapTile tmpTL = t.GetComponent<GameMapTile>();
					if(tmpTL)
					{
						return tmpTL;
					}
					else
					{
						return null;
					}
				}
			}
		}
		
		return null;
		
	}
	
	public byte GetPathTileValue(GameMapTile tile)
	{
		return this.pathGridwithHeight[tile.indexY][tile.indexZ, tile.indexX];
	}
	
	/// <summary>
	/// Cells marked 255 or 254 keep their marker whatever value is passed, so temporary blocking
	/// never erases them; all other cells take the new value.
	/// </summary>
	public void SetPathGridTile(GameMapTile tile, byte value)
	{
		const byte DefaultTileCondition = 255;
		const byte DefaultTileConditionOfPlayer = 254;
		
		byte tileValue = this.pathGridwithHeight[tile.indexY][tile.indexZ, tile.indexX];
		if(tileValue == DefaultTileCondition || tileValue == DefaultTileConditionOfPlayer)
		{

			this.pathGridwithHeight[tile.indexY][tile.indexZ, tile.indexX] = tileValue;
		}
		else
		{
			this.pathGridwithHeight[tile.indexY][tile.indexZ, tile.indexX] = value;
		}
	}
	
	/// <summary>
	/// Writes the value unconditionally, so unlike SetPathGridTile it can overwrite the 254 and 255
	/// markers.
	/// </summary>
	public void RestorePathGridTile(GameMapTile tile, byte value)
	{
		this.pathGridwithHeight[tile.indexY][tile.indexZ, tile.indexX] = value;
	}
	
	public List<PathFinderNode> FindPath(GameMapTile start, GameMapTile target, bool isPlayer)
	{
		this.pathFinder.ResetGrid(this.pathGridwithHeight[start.indexY]);
		// The grid is indexed by row then column, so the points are built as (z, x) on the start
		// tile's floor.
		List<PathFinderNode> path = this.pathFinder.FindPath(new Point(start.indexZ, start.indexX), new Point(target.indexZ,  target.indexX), false, false, isPlayer);
		
		return path;
	}
	
	public List<PathFinderNode> FindPath(GameMapTile start, GameMapTile target, bool IsNewList, bool isMapObject)
	{
		this.pathFinder.ResetGrid(this.pathGridwithHeight[start.indexY]);
		// Unlike the other overload, the last pathfinder argument comes from the target tile's
		// IsPropPlayerNotMoveable flag.
		List<PathFinderNode> path = this.pathFinder.FindPath(new Point(start.indexZ, start.indexX), new Point(target.indexZ,  target.indexX), IsNewList, isMapObject, target.IsPropPlayerNotMoveable);
		
		return path;
	}
	
	public void MoveTileToEmptySpace(int orgIndexY, int orgIndexZ, int orgIndexX, Axis movingAxis, int tarIndex)
	{
		GameMapTile orgTile = this.tiles[orgIndexY, orgIndexZ, orgIndexX];
		this.MoveTileToEmptySpace(orgTile, movingAxis, tarIndex);
	}
	
	/// <summary>
	/// Swaps a tile with an empty slot, meaning an array entry that has neither a tile nor a ground
	/// sprite. The moving tile tweens over 0.5 seconds while the empty slot jumps at once. Both
	/// array entries, names, parents and indices are exchanged so that the indexer matches the new
	/// layout.
	/// </summary>
	public void MoveTileToEmptySpace(GameMapTile orgTile, Axis movingAxis, int targetIndex)
	{
		// 이동중에는 움직이면 안 됨
		if(orgTile == null || orgTile.isMoving == true)
		{
			return;
		}
			
		// 목표타일의 Index계산
		int tarYIndex = movingAxis == Axis.Y ? targetIndex : orgTile.indexY;
		int tarZIndex = movingAxis == Axis.Z ? targetIndex : orgTile.indexZ;
		int tarXIndex = movingAxis == Axis.X ? targetIndex : orgTile.indexX;
		// The target slot must already hold a GameMapTile object, because an empty slot still
		// needs a transform to swap with.
		GameMapTile targetTile = this.tiles[tarYIndex, tarZIndex, tarXIndex];
		if(targetTile == null)
		{
			return;
		}

		// 비어있지 않은 곳으로는 이동 불가
		if(targetTile.tile != null || targetTile.ground != null)
		{
			return;
		}

		// Swap값들 임시저장
		int orgY				= orgTile.indexY;
		int orgZ				= orgTile.indexZ;
		int orgX				= orgTile.indexX;
		string orgName			= orgTile.name;
		Transform orgTrm		= orgTile.transform;
		Transform tarTr			= targetTile.transform;
		Transform orgParent		= orgTrm.parent;
		Vector3 orgLocalPos		= orgTrm.localPosition;
			
		// 이름 바꾸기
		orgTile.name			= targetTile.name;
		
		// 원본은 타겟의 위치로 옮기기
		orgTrm.parent			= tarTr.parent;
		// Assigning Transform.parent keeps the world position, so localPosition read below is
		// relative to the target's floor.
		orgTile.indexY			= tarYIndex;
		orgTile.indexZ			= tarZIndex;
		orgTile.indexX			= tarXIndex;
		orgTile.UpdateTileDepth(this.mapHeight, GameMap.FloorOffset);
		// Array slot updated before the tween starts, so lookups find the tile at its destination
		// even while it is still moving.
		this.tiles[tarYIndex, tarZIndex, tarXIndex] = orgTile;
		 
		// 누가 뒤에 있는지 알아내기
		if(tarTr.localPosition.z < orgTrm.localPosition.z)
		{
			// Taking the smaller z of the two keeps the moving tile drawn in front of the slot it
			// passes while the tween runs.
			orgTrm.localPosition = new Vector3(orgTrm.localPosition.x, orgTrm.localPosition.y, tarTr.localPosition.z);
		}
		// The tween moves only x and y to the target's place and keeps the z chosen above.
		Vector3 tarLocalPos		= new Vector3(tarTr.localPosition.x,	tarTr.localPosition.y,	orgTrm.localPosition.z);
		HOTween.To(orgTrm, 
			0.5f,
			new TweenParms().Prop("localPosition", tarLocalPos).OnComplete(this.OnCompleteMoveingTile, orgTile).Ease(EaseType.EaseInOutCubic));
		// Further moves of this tile are refused until OnCompleteMoveingTile clears this flag.
		orgTile.isMoving		= true;
		
		// 목표타일은 원본의 위치로 옮기기
		targetTile.name			= orgName;
		tarTr.parent			= orgParent;
		tarTr.localPosition		= orgLocalPos;
		targetTile.indexY		= orgY;
		targetTile.indexZ		= orgZ;
		targetTile.indexX		= orgX;
		targetTile.UpdateTileDepth(this.mapHeight, GameMap.FloorOffset);
		// The empty slot takes the original position immediately, completing the exchange in the
		// array.
		this.tiles[orgY, orgZ, orgX] = targetTile;
	}
	
	private void OnCompleteMoveingTile(TweenEvent data)
	{
		// The first item in the completion parameters is the tile handed to OnComplete in
		// MoveTileToEmptySpace.
		GameMapTile orgTile = ((object[])data.parms)[0] as GameMapTile;
		if(orgTile == null)
		{
			return;
		}
		orgTile.isMoving = false;
		GameStage.instance.currentMember.RefreshActionMarks(true);
	}
		
		
	/// <summary>
	/// Returns the clamped span [curPos - distance, curPos + distance] within 0..max-1; curPos 1,
	/// distance 3 and max 7 give -2..4, clamped to 0..4.
	/// </summary>
	public TilePoint FindTileRange(int curPos, int distance,  int max)
	{
		TilePoint range =  new TilePoint();
		
		range.ptA = curPos - distance;
		range.ptB = curPos + distance;
		
		// A negative distance yields a reversed span, so the ends are swapped first.
		if(range.ptA > range.ptB)
		{
			int temp = range.ptA;
			range.ptA = range.ptB;
			range.ptB = temp;
	
		}
		
		if(range.ptA < 0)
		{
			range.ptA = 0;
		}
		
		if(range.ptB >= max)
		{
			range.ptB = max - 1;
		}
		
		range.ptY = 0;
		
		return range;
	}
	
	/// <summary>
	/// Empty tiles are never stored in the array, and neighbours outside the map read as null, so
	/// both count as missing.
	/// </summary>
	public bool IsolatedTile(GameMapTile tile)
	{
		int cnt = 0;
		//Quater
		if(this[tile.indexY, tile.indexZ - 1, tile.indexX] == null)
		{
			cnt += 1;
		}
		
		if(this[tile.indexY, tile.indexZ + 1, tile.indexX] == null)
		{
			cnt += 1;
		}
		
		if(this[tile.indexY, tile.indexZ, tile.indexX + 1] == null)
		{
			cnt += 1;
		}
		
		if(this[tile.indexY, tile.indexZ, tile.indexX - 1] == null)
		{
			cnt += 1;
		}
		

		// True only when all four neighbours on the same floor are missing.
		if(cnt < 4)
		{
			return false;
		}
		
		return true;
	}
	
	public void SaveTilesOfBoundary()
	{
		foreach(Transform floor in this.transform)
		{
			foreach(Transform t in floor)
			{
				GameMapTile tile = t.GetComponent<GameMapTile>();
				if(tile == null || tile.isEmpty == true)
				{
					continue;
				}
				
				// Each side keeps the non-empty tile with the most extreme world position: top is
				// the highest y, bottom the lowest y, left the lowest x, right the highest x.
				if(this.boundaryTileTop == null || t.position.y > this.boundaryTileTop.transform.position.y)
				{
					this.boundaryTileTop = tile.gameObject;
				}
				
				if(this.boundaryTileBottom == null || t.position.y < this.boundaryTileBottom.transform.position.y)
				{
					this.boundaryTileBottom = tile.gameObject;
				}
				
				if(this.boundaryTileLeft == null || t.position.x < this.boundaryTileLeft.transform.position.x)
				{
					this.boundaryTileLeft = tile.gameObject;
				}
				
				if(this.boundaryTileRight == null || t.position.x > this.boundaryTileRight.transform.position.x)
				{
					this.boundaryTileRight = tile.gameObject;
				}
			}
		}
		
		// Passed as left x, top y, right x, bottom y.
		GameCamera.instance.SetBoundaryRect(
			this.boundaryTileLeft.transform.position.x,
			this.boundaryTileTop.transform.position.y,
			this.boundaryTileRight.transform.position.x,
			this.boundaryTileBottom.transform.position.y
		);
	}
	
	public void InitMapTiles(bool IsResetGrid = false)
	{
		for(int i = 0; i < this.HasTiles.Length; i++)
		{
			PathPoint usable = this.HasTiles[i];
			GameMapTile GMT = this[usable.Y, usable.Z, usable.X];
			
			if(GMT != null)
			{
				GMT.RevertMapTilePosition();
			}
			
			// The grid reset runs for each HasTiles entry when requested, separately from the
			// position revert.
			if(IsResetGrid == true)
			{
				AIManager.instance.EnableResetGrid(GMT);
			}
		}
	}
	
	public void SpawnAdvantageForPlayer(Character player, bool bIsSimulate = false)
	{
		if(player == null)
		{
			return;
		}
		
		if(player.DropOut == true)
		{
			return;
		}
		
		// Colours tinted on the previous call are restored before the list is cleared, so the
		// stored original colour is never a leftover tint.
		for(int i = 0; i < this.unabltToSpawnCreatureProprty.Count; i ++)
		{
			TileColorInfo tileInfo = this.unabltToSpawnCreatureProprty[i];
			tileInfo.currentTileSprite.color = tileInfo.currentColor;
		}
		this.unabltToSpawnCreatureProprty.Clear();
		
		// Every floor-2 tile gets its moving-type advantage set, including tiles that are then
		// skipped for tinting.
		for(int i = 0; i < this.HasTiles.Length; i++)
		{
			PathPoint usable = this.HasTiles[i];
			GameMapTile GMT = this[usable.Y, usable.Z, usable.X];

			if(GMT == null)
			{
				continue;
			}
			
			// 타일의 이동타입에 대한 유리/불리/보통을 체크
			GMT.ResetAdvantageBeforeSpawn();
			// Advantage when the player's stats include the tile's moving type; otherwise
			// Disadvantage.
			if(player.stats.HasMovingType(GMT.movingType) == true)
			{
				GMT.SetMovingTypeAdvantageBeforeSpawn(BattleAdvantageType.Advantage);
			}
			else
			{
				GMT.SetMovingTypeAdvantageBeforeSpawn(BattleAdvantageType.Disadvantage);
			}
			
			// 배치 못하는 타일의 경우는 체크할 필요가 없음.
			if(GMT.tile == null || GMT.IsPropUnableToSpawn == true)
			{
				continue;
			}
			
			// 배치 못하는 타일의 경우 타일 색상을 변경함
			if(GMT.IsMovableTile(player, bIsSimulate) == false)
			{
				// The current colour is stored before tinting so the next call can restore it.
				this.unabltToSpawnCreatureProprty.Add(new TileColorInfo(GMT.tile, GMT.tile.color));
				GMT.tile.color = ResourceManager.instance.touchSpawnColor;
			}
		}
	}
	
	public GameObject SpawnGameObjectDecoration(GameMapTile tile, string prefabName, Vector3 offsetPos, Vector3 offestSize, Vector3 offestRotation)
	{
        if (tile == null)
        {
            return null;
        }
		
		// Loads the named prefab from the decoration asset bundle path; when it cannot be loaded,
		// nothing is created and null is returned.
		string path = ResourceManager.PathOfTileComponentPrefabs[(int)ResourceManager.PrefabType.DecorationObject];
		string bundlePath = ResourceManager.GetAssetBundlePath(path, prefabName, false);
		GameObject original = ResourceManager.LoadPrefabFromAssetBundle(bundlePath, prefabName, true, false);
		
		if (original == null)
		{
			return null;
		}

		GameObject newObj = MonoBehaviour.Instantiate(original) as GameObject;
		
		newObj.name = original.name;
		
		Transform OBJTrans = newObj.transform;
		// The clone is parented to the tile, so offsetPos is relative to the tile. The scale comes
		// from the prefab and the rotation comes from offestRotation.
		OBJTrans.parent 			= tile.transform;
		OBJTrans.localPosition 		= offsetPos;
		OBJTrans.localScale			= original.transform.localScale;
		OBJTrans.localEulerAngles 	= new Vector3(offestRotation.x, offestRotation.y, offestRotation.z);
		
		GameObjectDecoration m_PropMapObjData	= new GameObjectDecoration();
		m_PropMapObjData.prefabName				= original.name;
		
		return newObj;
	}
    #endregion
}
