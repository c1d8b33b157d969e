/*
 * Spawns one stage object (monster, NPC, item and so on) on the map once the action's delay has
 * elapsed, with the setup read from or written to a delimited string list. When DoComplete fires,
 * it first resolves the stored tile names against the current map. It then picks either a single
 * tile or a random spawnable tile inside a rectangle and passes that choice to the virtual
 * DoSpawn. DoSpawn picks the facing, adjusts the data id for some object types, calls
 * GameStage.SpawnObject and can move the camera. Subclasses override DoSpawn, GetDtatId and the
 * setup methods, and rely on the protected state this class fills in.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SpawningAction : EventAction
{
	protected StageObjectType objectType
	{
		get 
		{ 
			return _objectType; 
		}
		set 
		{
			_objectType = value;
		}
	}
	/// <summary>
	/// Defaults to a monster; the Npc, NpcPlayer and NpcLordCharacter values let DoComplete spawn
	/// on the single spawn point even when that tile reports it cannot take a spawn.
	/// </summary>
	[SerializeField] protected StageObjectType _objectType = StageObjectType.Monster;

	protected int dataId
	{
		get 
		{ 
			return _dataId; 
		}
		set 
		{ 
			_dataId = value; 
		}
	}
	/// <summary>
	/// Public read-only view of the same backing field as dataId.
	/// </summary>
	public int getDataID{get{ return _dataId;}}
	[SerializeField] protected int _dataId = -1;

	protected int direction
	{
		get 
		{ 
			return _direction; 
		}
		set 
		{ 
			_direction = value; 
		}
	}
	/// <summary>
	/// A value equal to (int)DirectionType.Max means a random facing is chosen in DoSpawn; any
	/// other value is cast straight to DirectionType.
	/// </summary>
	[SerializeField] private int _direction = 0;

	protected float spawnScale
	{
		get 
		{ 
			return _fScale; 
		}
		set 
		{ 
			_fScale = value;
		}
	}
	[SerializeField] private float _fScale = 1f;
	

	/// <summary>
	/// Overwritten by DoComplete from spawnPointName each time it runs, and DoSpawn may replace it
	/// with another tile when one area corner is missing.
	/// </summary>
	public GameMapTile spawnPoint
	{
		get 
		{ 
			return _spawnPoint;
		}
		set
		{
			_spawnPoint = value;
		}
	}
	protected GameMapTile spawnAreaStartPoint
	{
		get 
		{ 
			return _spawnAreaStartPoint; 
		}
		set
		{
			_spawnAreaStartPoint = value;
		}
	}
	protected GameMapTile spawnAreaEndPoint
	{
		get 
		{ 
			return _spawnAreaEndPoint; 
		}
		set
		{
			_spawnAreaEndPoint = value;
		}
	}
	/// <summary>
	/// Tile names looked up through FindTileWithText in DoComplete; the matching GameMapTile fields
	/// below hold the result of that lookup.
	/// </summary>
	[SerializeField] protected string spawnPointName; 
	[SerializeField] private string spawnPointStartName; 
	[SerializeField] private string spawnPointEndName; 

	[SerializeField] private GameMapTile _spawnPoint;
	[SerializeField] private GameMapTile _spawnAreaStartPoint;
	[SerializeField] private GameMapTile _spawnAreaEndPoint;


	protected SpawningCameraActionType spawningCameraAction
	{
		get 
		{ 
			return _spawningCameraAction; 
		}
		set
		{
			_spawningCameraAction = value;
		}
	}
	[SerializeField] private SpawningCameraActionType _spawningCameraAction;
	[SerializeField] private string cameraPointName;
	[SerializeField] private string childPointName;
	[SerializeField] private string teleportPointName;
	protected GameMapTile cameraPosition
	{
		get 
		{ 
			return _cameraPosition; 
		}
		set
		{
			_cameraPosition = value;
		}
	}
	[SerializeField] private GameMapTile _cameraPosition;
	[SerializeField] protected int childcreatureID;
	[SerializeField] protected GameMapTile childtargetTile;
	[SerializeField] private GameMapTile teleportTile;

	/// <summary>
	/// Copied into the special spawn data's teleportInTurn; stored as a byte, so the parsed value
	/// must fit 0 to 255.
	/// </summary>
	[SerializeField] private byte Inturn;
	[SerializeField] private SpawnTeleport teleportablestate;

	[SerializeField]
	public string tagname = string.Empty;
	
	[SerializeField]
	public StageObjectType childcreaturetype;

	[SerializeField]
	protected bool IsTurnOnVfxEffect = true;

	public SpawnContainerAdditionalData specialSpawnData
	{
		get
		{
			return _specialSpawnData;
		}
	}

	public StageObjectType stageObjectType
	{
		get
		{
			return _objectType;
		}
	}
	
	[SerializeField]
	protected SpawnContainerAdditionalData _specialSpawnData;
	
	protected string tempBuffer = null;

	// 무조건 성공한다. event load -> runtime중에 만드는 것이 아니기에
	// 데이터가 잘못 만들어진 경우는 그 때 처리..
	protected Transform transCharacter = null;
	/// <summary>
	/// Reset to false on every Start.
	/// </summary>
	protected bool isIgnoreCharacter = false;

	/// <summary>
	/// Tile chosen by the last DoSpawn; subclasses assign it too, and it stays null when no tile
	/// qualified.
	/// </summary>
	protected GameMapTile actualSpawnPoint = null;
	protected Character spawnCharcter = null;
	
	// Use this for initialization
	public override void Start() 
	{
		base.Start();
		
		// Clears the timer so that a restarted action waits the full delay again before
		// IsCompletable returns true.
		currentAccumTime = 0;
		isIgnoreCharacter = false;

	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	// 완료가능?
	protected override bool IsCompletable()
	{
		// Example: with delay 1.5 and 60 frames per second, this becomes true on about the 90th
		// frame.
		return currentAccumTime >= delay;
	}
	
	// 처리
	protected override void DoComplete()
	{
		// The names are resolved again on every completion, so references set earlier by
		// replaceTile or by the inspector are replaced by whatever the current map holds under
		// these names.
		_spawnPoint = GameStage.currentMap.FindTileWithText(spawnPointName);
		_spawnAreaStartPoint = GameStage.currentMap.FindTileWithText(spawnPointStartName);
		_spawnAreaEndPoint = GameStage.currentMap.FindTileWithText(spawnPointEndName);
		
		_cameraPosition = GameStage.currentMap.FindTileWithText(cameraPointName);
		childtargetTile = GameStage.currentMap.FindTileWithText(childPointName);
		teleportTile = GameStage.currentMap.FindTileWithText(teleportPointName);
		// This has to run before DoSpawn, because SpawnObject receives specialSpawnData.
		SetSpeacialSpawnData();
		
		if( spawnPoint != null )
		{	
			// The spawn point is used as a one-tile area when it accepts a spawn or the type is an
			// NPC kind. Otherwise the rectangle is used if at least one corner resolved, and the
			// point is used again if neither did. With no spawn point at all, the area corners are
			// tried and may both be null.
			if(spawnPoint.IsEnableToSpawn() || objectType == StageObjectType.Npc || 
				objectType == StageObjectType.NpcPlayer || objectType == StageObjectType.NpcLordCharacter )
				DoSpawn(spawnPoint, spawnPoint);
			else
				if( spawnAreaStartPoint != null || spawnAreaEndPoint != null )
					DoSpawn(spawnAreaStartPoint, spawnAreaEndPoint);
				else
					DoSpawn(spawnPoint, spawnPoint);
		}
		else
		{
			DoSpawn(spawnAreaStartPoint, spawnAreaEndPoint);
		}
	}
	
	public override void OnSkipEventScript()
	{
		// The spawn still happens on skip unless the action already completed or the end-game
		// event is running; afterwards the action is marked complete and destroyed, so it cannot
		// spawn twice.
		if ( excutionMode != ExcutionMode.Completion && 
				GameStage.instance.isEndGameEventActive == false )
		{
			DoComplete();
		}

		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy( this );
	}
	
	protected virtual void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// When either area corner is missing, the single spawn point is swapped for the tile
		// AIManager returns from its search around it, with 3 and a square shape. If no tile comes
		// back, nothing is spawned.
		if( areaStartPoint == null || areaEndPoint == null )
		{
			if( spawnPoint != null )
				spawnPoint = AIManager.instance.GetRandomEmptyMapTile(3, FindShapeType.Square, spawnPoint);
			
			// 가지고 있지 않고 별 재간이 없다.
			if( spawnPoint == null )
				return;
		}

        actualSpawnPoint = spawnPoint;

        // Identical non-null corners act as a single-tile area and skip the spawnability scan.
        if (areaStartPoint == areaEndPoint
            && null != areaStartPoint)
        {
            actualSpawnPoint = areaStartPoint;
        }
        else if (null != areaStartPoint && null != areaEndPoint)
        {
            // Only the start corner's Y layer is scanned. Example: corners at (z2,x5) and (z0,x3)
            // give z 0..2 and x 3..5, which is 9 tiles checked with IsEnableToSpawn.
            int indexY = areaStartPoint.indexY;

            int minIndexZ = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
            int maxIndexZ = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);

            int minIndexX = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
            int maxIndexX = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);

            List<GameMapTile> enableTileList = new List<GameMapTile>();

            for (int z = minIndexZ; z <= maxIndexZ; ++z)
            {
                for (int x = minIndexX; x <= maxIndexX; ++x)
                {
                    if (GameStage.currentMap[indexY, z, x].IsEnableToSpawn())
                    {
                        enableTileList.Add(GameStage.currentMap[indexY, z, x]);
                    }
                }
            }

            // When no tile in the rectangle qualifies, actualSpawnPoint keeps the spawn point
            // value set above, and that value may be null.
            if (0 < enableTileList.Count)
            {
                int randomIndex = UnityEngine.Random.Range(0, enableTileList.Count);
                actualSpawnPoint = enableTileList[randomIndex];
            }
        }

        if (null == actualSpawnPoint)
            return;

        // An item is refused only when the tile already holds a character. Every other type is
        // refused by HasCharacterIgnoreItem, so an item lying on the tile does not block a
        // creature.
        if (objectType == StageObjectType.MapItem)
        {
            if (null != actualSpawnPoint.character)
            {
                return;
            }
        }
        else
        {
            // 캐릭터가 이미 서있는 경우는 무시한다. Item은 어쩌냐?
            if (true == actualSpawnPoint.HasCharacterIgnoreItem)
            {
                return;
            }
        }



		// spawning
		int directionMax = (int) DirectionType.Max;
		// Unity's integer Random.Range excludes its upper bound, so the random facing lies in [0,
		// Max-1).
		DirectionType eType = (direction == directionMax) ?  
							(DirectionType) UnityEngine.Random.Range(0, (int)(DirectionType.Max-1) ) : (DirectionType) direction;

		// export캐릭터는 성향이나 추가 비쥬얼 옵션을 넣을 수 있다.

		// 소울기어 보임여부관련 임시 플래그.
		bool[] showSoulGear = new bool[3] { false, false, false };

		// Stays null except for NpcPlayer, when the inventory has a matching creature, and for
		// TutorialPlayer.
		InventoryCreatureData creatureData = null;

		//Import된 캐릭터는 Material이 따로 설정되어 있기에 그 정보를 가지고 옴.
		if( objectType == StageObjectType.NpcPlayer )
		{
            // ------ 라인 올림픽 용. 이미 있으면 자르고 이동.
            creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(dataId);

            // The inventory entry's dataId replaces the configured one, so the soul gear option
            // lookup below and the spawn both use the inventory creature's id.
            if(creatureData != null)
            {
                dataId = creatureData.dataId;
            }
            //익스포트캐릭터 SoulGear 버그수정
            CreatureOption option = CreatureOptionManager.instance.GetCreatureOption( dataId );
			showSoulGear = option.isShowSoulGear;
		}
		else if( objectType == StageObjectType.Npc )
		{
			// An NPC with no tag is tagged with its data id as text, e.g. 1203 gives the tag
			// "1203", and this tag is passed to SpawnObject.
			if( tagname == string.Empty )
				tagname = this.dataId.ToString();
        }
		else if( objectType == StageObjectType.TutorialPlayer )
        {
			//쓰러진 몬스터가 살아나는 버그때문에 임시
			DummyPacketWidget packetinfo = new DummyPacketWidget();
            // Tutorial players are spawned from table data rather than from the player's
            // inventory.
            CreatureInfo info = packetinfo.CreatureDataFromTable(this.dataId, 1);

            creatureData = new InventoryCreatureData( info, LordType.NONE );
        }
        //라인올림픽, 쿠킹마스터용..
        this.dataId = GetDtatId(dataId);
		// ------

		spawnCharcter = GameStage.instance.SpawnObject( objectType, dataId, 
		                                                actualSpawnPoint, eType, 
		                                                spawnScale, tagname, 
		                                                IsTurnOnVfxEffect, specialSpawnData, creatureData, false, showSoulGear, true );

		// transCharacter is set only when a character came back; otherwise it keeps its previous
		// value.
		if( spawnCharcter != null )
			transCharacter = spawnCharcter.transform;

		// Camera setting
		if( spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject )
		{
			// The MoveToSpecificTile case also needs the camera tile to have resolved, and the
			// bool cast on cameraPosition checks that.
			GameCamera.MoveTo( actualSpawnPoint, 0, 0, false );
		}
		else if( spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && (bool) cameraPosition )
		{
			GameCamera.MoveTo( cameraPosition, 0, 0, false );
		}
		
		// This runs only once the game has started, and only on the character found on the chosen
		// tile after spawning.
		if( GameStage.instance.isStartGame)
		{
			Character character = actualSpawnPoint.character;
			
			if( character != null)
				GameStage.instance.PostProcessIntrudedSpawnObject(character);
		}
	}
	
	public virtual void replaceTile(GameMapTile maptile)
	{
		// References are matched by GameObject name, so any stored tile whose name equals the new
		// tile's name is pointed at the new object.
		if( maptile == null ) return;
		string tilename = maptile.name;
		
		if ( _spawnPoint != null && _spawnPoint.name.Equals(tilename) ) 
		{
			_spawnPoint = maptile;
		}
		if ( _spawnAreaStartPoint != null && _spawnAreaStartPoint.name.Equals(tilename) ) 
		{
			_spawnAreaStartPoint = maptile;
		}
		if ( _spawnAreaEndPoint != null && _spawnAreaEndPoint.name.Equals(tilename) ) 
		{
			_spawnAreaEndPoint = maptile;
		}
		if ( _cameraPosition != null && _cameraPosition.name.Equals(tilename) ) 
		{
			_cameraPosition = maptile;
		}
	}
	
	protected virtual void SetSpeacialSpawnData()
	{
		// Nothing is built unless a child target tile or a teleport tile resolved, so any existing
		// data stays as it was.
		if (childtargetTile == null && teleportTile == null)
			return;
		
		if(_specialSpawnData == null)
		{
			// The data is created only on first need and then reused; every later call overwrites
			// its fields.
			_specialSpawnData = new SpawnContainerAdditionalData(SpawnType.NormalOptionType);
		}
		
		_specialSpawnData.teleportTile = teleportTile;
		_specialSpawnData.teleportInTurn = Inturn;
		_specialSpawnData.spawntile = childtargetTile;
		_specialSpawnData.creatureId = childcreatureID;
		_specialSpawnData.creaturetype = childcreaturetype;
		_specialSpawnData.direction = DirectionType.Front;

		// Links the child spawn to this action's tag, which DoSpawn may have defaulted to the data
		// id.
		_specialSpawnData.parentTagName = this.tagname;
	}

	//Line Olypic을 위한..
	protected virtual int GetDtatId(int Id)
	{
		// Identity here; DoSpawn calls it just before SpawnObject so subclasses can map the id.
		return Id;
	}

    /// <summary>
    /// 게임 이벤트 표시 content 에서 저장.
    /// </summary>
    /// <returns></returns>
    public override string ExtractionSetupDataToStr()
    {
        // The field order written here must match the read order in SelfSetupData, and subclasses
        // append their own fields after these.
        string ExtractionString = base.ExtractionSetupDataToStr();
        ExtractionString += GameEventParser.StrdataSpliter(teleportablestate.ToString());       
        ExtractionString += GameEventParser.StrdataSpliter(teleportPointName);
        ExtractionString += GameEventParser.StrdataSpliter(Inturn.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(tagname);
        ExtractionString += GameEventParser.StrdataSpliter(objectType.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(dataId.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(spawnScale.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(direction.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(spawnPointName);
        ExtractionString += GameEventParser.StrdataSpliter(spawnPointStartName);
        ExtractionString += GameEventParser.StrdataSpliter(spawnPointEndName);
        ExtractionString += GameEventParser.StrdataSpliter(childPointName);
        ExtractionString += GameEventParser.StrdataSpliter(childcreaturetype.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(childcreatureID.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(spawningCameraAction.ToString());
        ExtractionString += GameEventParser.StrdataSpliter(cameraPointName);
        return ExtractionString;
    }
    /// <summary>
    /// 스크립트 json 파일에서 저장된 이벤트 가져오기.
    /// </summary>
    public override int SelfSetupData(params string[] datas)
    {
        // Fields are read in the order ExtractionSetupDataToStr writes them, starting where the
        // base class stopped.
        int startParseIndex = base.SelfSetupData(datas);
        teleportablestate = GameEventParser.GetSpawnTeleport(GameEventParser.GetStrDataCheck(datas, startParseIndex++));
        teleportPointName = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        Inturn = GameEventParser.GetStrTypeByte(datas, startParseIndex++);
        tagname = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, startParseIndex++));
        dataId = GameEventParser.GetStrTypeInt(datas, startParseIndex++);
        spawnScale = GameEventParser.GetStrTypeFloat(datas, startParseIndex++);
        direction = GameEventParser.GetStrTypeInt(datas, startParseIndex++);
        spawnPointName = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        spawnPointStartName = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        spawnPointEndName = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        childPointName = GameEventParser.GetStrDataCheckWithEmpty(datas, startParseIndex++);
        childcreaturetype = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, startParseIndex++));
        childcreatureID = GameEventParser.GetStrTypeInt(datas, startParseIndex++);
        spawningCameraAction = GameEventParser.GetSpawningCameraActionType(GameEventParser.GetStrDataCheck(datas, startParseIndex++));
        cameraPointName = GameEventParser.GetStrDataCheck(datas, startParseIndex++);
        // Returns the index after the last consumed entry, so a subclass can continue reading from
        // there.
        return startParseIndex;
    }

	//임시.
	protected bool EditorSpawn( DirectionType directionType, int spawinsequence )
	{
		return false;
	}
}
