/*
 * Models one cell of a tiled Unity map: it finds its tile, ground, decoration and input sprites
 * among its children by name, and it holds the cell's gameplay data, such as movement flags,
 * moving type, tag and skill id. During play, SetAttribute turns a TileAttribute into a tint
 * pushed onto colorStack, plus mark and effect objects parented to the cell, and the Clear methods
 * pop and destroy them again. Movement, spawn and targeting checks combine those flags with
 * whichever occupant is found among the child components. HOTween tweens move the transform for
 * wave, awakening and advantage-height effects, and each snaps back to orgLocalPos, which
 * AwakeGameMapTile records. A terrain-change section swaps the tile sprite for a set number of
 * turns and restores it through SystemTurn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Builds on GameBaseTile, which supplies the depth property and the indexX, indexY and indexZ grid
/// coordinates that the distance and direction methods read.
/// </summary>
public class GameMapTile : GameBaseTile
{
    /// <summary>
    /// Children are matched with Contains, not equality, so a name such as "Decoration-3" matches
    /// this header and any child whose name merely includes "Input" counts as the input.
    /// </summary>
    public static readonly string InputComponentName = "Input";
    public static readonly string TileComponentName = "Tile";
    public static readonly string GroundComponentName = "Ground";
    public static readonly string DecorationComponentNameHeader = "Decoration";

    /// <summary>
    /// These are local z values: the tile sprite sits at z 0 and the ground at z -1, and the depth
    /// setter reapplies both.
    /// </summary>
    private const int TileComponentDepth = 0;
    private const int GroundComponentDepth = 1;
    private const int DecorationComponentDepth = 2;
    public const int MaxDecorationNum = 10;

    /// <summary>
    /// Overlay objects are placed at local z = -depth by SetProertiesOfGameObjectOnTile, so a
    /// higher value puts the object further along negative z; the icon value is also reported as
    /// TopComponentDepth.
    /// </summary>
    private const int MarkDepth = 33;
    private const int EffectDepth = 43;
    private const int LockonEffectDepth = 53;
    private const int IconDepth = 63;

    private const float TileMarkDelayPerTile = 0.05f;
    private const float TileMarkAlphaTweeningTime = 0.15f;
    /// <summary>
    /// Duration of the bounce tween used by both advantage-height methods.
    /// </summary>
    public const float TileHeightAnimationTime = 1.0f;
    /// <summary>
    /// ShowAwakeningAttackStartTileEffect subtracts this from z after its rise completes, and
    /// ShowAwakeningAttackEndTileEffect adds it back before lowering.
    /// </summary>
    public const float AwakeningAttackTileZOffset = 25f;

    /// <summary>
    /// Added to y in AttachGUITileMark only when a ground sprite exists.
    /// </summary>
    private const float GUITileMarkYOffsetOnGround = 3.0f;

    /// <summary>
    /// Setting depth re-places the tile at z 0 and the ground at z -1, keeping their x and y, and
    /// then tells each occupant to re-seat itself so it follows the tile.
    /// </summary>
    public override int depth {
        get { return base.depth;  }
        set {
            base.depth = value;

            if (tile != null)
                tile.transform.localPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y, TileComponentDepth);
            if (ground != null)
                ground.transform.localPosition = new Vector3(ground.transform.localPosition.x, ground.transform.localPosition.y, -GroundComponentDepth );

            value += MaxDecorationNum;
            int decorationIndex = 0;
            foreach (Transform child in transform)
						{

                if (child.name.Contains(DecorationComponentNameHeader))
                {
                    child.transform.localPosition = child.transform.localPosition;
                    decorationIndex++;
                }
             }

            if (character != null)
                character.assets.ResetPositionOnTile();
            if( mapObject != null )
                mapObject.assets.ResetPositionOnTile();
            if( mapItem != null )
                mapItem.assets.ResetPositionOnTile();

        }
    }


    /// <summary>
    /// Filled lazily by the tile getter, replaced by ChangeTileProperty and set to null in
    /// RemoveTileData.
    /// </summary>
    private tk2dSprite _tile;
    public string refgroundname;

    /// <summary>
    /// The portal, linked portal and linked tile are looked up once and then cached; after a lookup
    /// finds something, the getters no longer search again.
    /// </summary>
    private GameMapPortal _portal;
    private GameMapPortal _linkedPortal;
    private GameMapTile _linkedTile;

    /// <summary>
    /// Parallel lists built by SetDarkChange: spriteColors[i] is the color spriteComponents[i] had
    /// when the lists were built, and SetComponentColor restores it whenever white is requested.
    /// </summary>
    private List<tk2dSprite> spriteComponents;
    private List<Color> spriteColors;

    // for Game
    [SerializeField]
    private string _gameTag = string.Empty;
    [SerializeField]
    private bool[] _generalProps = new bool[5];
    private TilePropertyEvent _eventProps;
	
	[SerializeField]
	private string[] _stringProps ;
    [SerializeField]
	private int _skillProperty = -1;
    [SerializeField]
    private bool _forOccupation;
    [SerializeField]
    private MovingType _movingType;
    /// <summary>
    /// Stores the value the caller passed to SetAttribute, even when the visuals were built from a
    /// remapped value.
    /// </summary>
    private TileAttribute _attribute = TileAttribute.None;

    private Sequence iconSequence;

	/// <summary>
	/// Searches the children on every call with no caching and returns the first child whose name
	/// contains "Input", or null.
	/// </summary>
	public GameObject input {
		get {
			foreach (Transform child in transform) {
                if (child.name.Contains(InputComponentName))
                {
					return child.gameObject;
				}
			
			}
			return null;
		}
	}
	public string reftilename {

		get {
			if( _tile != null)
				return _tile.CurrentSprite.name;
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Caches the first child whose name contains "Tile" and that has a tk2dSprite; a matching name
	/// without a sprite is skipped and the search goes on.
	/// </summary>
	public tk2dSprite tile {
		get {
			if (_tile != null) {
				return _tile;
			} else {
				foreach (Transform child in transform) {
                    if (child.name.Contains(TileComponentName))
                    {
						_tile = child.GetComponent<tk2dSprite>();
					}
					
					if (_tile != null) {
						break;
					}
				}
			}
			return _tile;
		}
	}
	
	
	/// <summary>
	/// Not cached; returns the component of the first name match, which can be null if that child
	/// has no tk2dSprite.
	/// </summary>
	public tk2dSprite ground {
		get {
			foreach (Transform child in transform) {
                if (child.name.Contains(GroundComponentName))
                {
					return child.GetComponent<tk2dSprite>();
				}

			}
			return null;
		}
	}

	
	/// <summary>
	/// Counts only children whose name contains the header, in transform order, so index 0 is the
	/// first such child; an index at or past the count returns null.
	/// </summary>
	public tk2dSprite decoration(int index) {
		{
			int decorationIndex = 0;
			foreach (Transform child in transform) {
                if (child.name.Contains(DecorationComponentNameHeader))
                {
					if (index == decorationIndex)
						return child.GetComponent<tk2dSprite>();
					decorationIndex++;
				}
			}

			
			return null;
		}
	}
	
	public int decorationCount {
		get {
			int decorationCount = 0;
			foreach (Transform child in transform) {
                if (child.name.Contains(DecorationComponentNameHeader))
                {
					decorationCount++;
				}
			}
			return decorationCount;
		}
	}
	
	/// <summary>
	/// Looked up on this GameObject itself; linkedPortal and linkedTile follow the chain from it,
	/// each step caching its result.
	/// </summary>
	public GameMapPortal portal {
		get {
			if (_portal == null) {
				_portal = gameObject.GetComponent<GameMapPortal>();
			}
			return _portal;
			
		}
	}
	
	public GameMapPortal linkedPortal {
		get {
			if (_linkedPortal == null && portal != null) {
				_linkedPortal = portal.linkedPortal;
			}
			return _linkedPortal;
		}
	}
	
	public GameMapTile linkedTile {
		get {
			if (_linkedTile == null && linkedPortal != null) {
                _linkedTile = linkedPortal.transform.GetComponent<GameMapTile>();
			}
			return _linkedTile;
		}
	}
	


	/// <summary>
	/// Each overlay property holds the GameObject currently shown on the tile; its Set method
	/// replaces it and its Unset or Clear method destroys it.
	/// </summary>
	private GameObject mark {
		get; set;
	}

	private GameObject effect {
		get; set;
	}
    private GameObject reconizeEffect{
        get; set;
    }
	private GameObject effectLockon
	{
		get; set;
	}
	
	
	private UISprite icon {
		get; set;
	}
	
	/// <summary>
	/// The current types let the Set methods return early when nothing changes; UnsetAppointAttack
	/// resets currentColorType on purpose so that SetTileColor runs again.
	/// </summary>
	private TileAttribute currentMarkType = TileAttribute.None;
	private TileAttribute currentEffectType = TileAttribute.None;
	private TileAttribute currentColorType = TileAttribute.None;
	
	/// <summary>
	/// The bottom entry is the tile's own color, pushed by StoreInitialColor; SetColor pushes each
	/// new tint and pops one on InvalidColor, but never the last entry. RemoveTileData sets it to
	/// null.
	/// </summary>
	private Stack<Color> colorStack = new Stack<Color>();
	/// <summary>
	/// Returns white when the stack is null or empty; otherwise it returns the tint on top.
	/// </summary>
	public Color color {
		get {
			if (colorStack == null || colorStack.Count <= 0) {
				return Color.white;
			}
			
			return colorStack.Peek();
		}
	}

    /// <summary>
    /// A tile with only input or overlay children still counts as empty.
    /// </summary>
    public bool isEmpty
    {
        get
        {
            if (tile == null && ground == null && decorationCount <= 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Picks in fixed order: player, then monster, then map object, then item; the first three skip
    /// occupants with DropOut set, but an item is returned even when its DropOut is set.
    /// </summary>
    public Character character
    {
        get
        {
            if (player != null)
                return player;
            else if (monster != null)
                return monster;
            else if (mapObject != null)
                return mapObject;
            else if (mapItem != null)
                return mapItem;
            return null;
        }
    }

    /// <summary>
    /// Any occupant except an item; items never block here.
    /// </summary>
    public bool HasCharacterIgnoreItem
    {
        get
        {
            if (monster != null)
                return true;
            else if (player != null)
                return true;
            else if (mapObject != null)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Only players and monsters count; map objects and items are ignored.
    /// </summary>
    public bool HasOnlyMoveCharacter
    {
        get
        {
            if (monster != null)
                return true;
            else if (player != null)
                return true;
            return false;
        }
    }

	public Player player {
		get {
            // GetComponentInChildren returns only the first Player found, so if that one has
            // DropOut set, the getter returns null without looking at any other Player.
            Player player = GetComponentInChildren<Player>();
            if (player != null && player.DropOut == false)
                return player;
            
            return null;
		}
	}
	public Monster monster {
		get {
            Monster monster = GetComponentInChildren<Monster>();
            if (monster != null && monster.DropOut == false)
                return monster;
            return null;
		}
	}
	public MapObject mapObject {
		get {
            MapObject mapobject = GetComponentInChildren<MapObject>();
            if (mapobject != null && mapobject.DropOut == false)
                return mapobject;

            return null;
		}	
	}
	
	/// <summary>
	/// Unlike the other occupant getters, this one has no DropOut filter.
	/// </summary>
	public MapItem mapItem {
		get {
			return GetComponentInChildren<MapItem>();
		}	
	}

	public string gameTag {
		get {
			return _gameTag;
		}
		set {
			_gameTag = value;
		}
	}
	
	public bool[] generalProps {
		get {
			return _generalProps;
		}
		set {
			_generalProps = value;
		}
	}

    /// <summary>
    /// Reading while an item is present overwrites the stored value with HasItem, and that value
    /// stays until the setter assigns another one.
    /// </summary>
    public TilePropertyEvent eventProps
    {
        get
        {
            if (mapItem != null)
                _eventProps = TilePropertyEvent.HasItem;

            return _eventProps;
        }
        set
        {
            _eventProps = value;
        }
    }

	/// <summary>
	/// Slots 0 and 1 are read with no length check, so the array must hold at least two entries.
	/// </summary>
	public bool IsPropsMoving {
        get { return _generalProps[0]; }
    }

    public bool IsPropsMapObjMoving
    {
        get { return _generalProps[1]; }
    }

    /// <summary>
    /// Each getter checks the length before reading: slot 2 needs three entries, slot 3 needs four,
    /// and slot 4 is read only when the array has exactly five.
    /// </summary>
    public bool IsPropUnableToSpawn
    {
        get { return generalProps.Length-1 >= 2 ? _generalProps[2] : false; }
    }

    public bool IsPropHasTag
    {
        get { return generalProps.Length-1 >= 3 ? _generalProps[3] : false; }
    }

    public bool IsPropPlayerNotMoveable
    {
        get { return generalProps.Length-1 == 4 ? _generalProps[4] : false; }
    }


	public string[] stringProps {
		get {
			return _stringProps;
		}
		set {
			_stringProps = value;
		}
	}
	
	public int skillProperty {
		get {
			return _skillProperty;
		}
		set {
			_skillProperty = value;
		}
	}
	
	public bool forOccupation {
		get {
			return _forOccupation;
		}
		set {
			_forOccupation = value;
		}
	}
	
	public MovingType movingType {
		get {
			return _movingType;
		}
		set {
			_movingType = value;
		}
	}
	
	public TileAttribute attribute {
		get {
			return _attribute;
		}
	}

    /// <summary>
    /// One entry per call with appoint true; the same owner can appear twice, and Remove takes out
    /// one occurrence, so AppointAttack stays true until every entry is removed.
    /// </summary>
    private List<Character> appointAttackOwnerList = new List<Character>();
    public bool AppointAttack
    {
        get { return appointAttackOwnerList.Count > 0; }
    }

    /// <summary>
    /// advantageType is the height actually applied during play; reserveAdavantage tracks the
    /// height previewed before spawn, and both start from Advantage as the raised level.
    /// </summary>
    private BattleAdvantageType advantageType;
    private BattleAdvantageType reserveAdavantage = BattleAdvantageType.Advantage;

    /// <summary>
    /// Writes the stored attribute only; no color, mark or effect changes.
    /// </summary>
    public void AttributeSet(TileAttribute value) {
		_attribute = value;
	}


	/// <summary>
	/// Adds or removes one owner; once none remain, the appoint mark and tint are removed at once.
	/// </summary>
	public void SetAppointAttack(bool appoint, Character owner)
	{
        if (appoint)
        {
            appointAttackOwnerList.Add(owner);
        }
        else
        {
            appointAttackOwnerList.Remove(owner);
        }

        if(!AppointAttack)
            UnsetAppointAttack();    
	}


    /// <summary>
    /// With the owner list empty, UnsetTileMark(false, false) no longer protects appoint marks, so
    /// the mark is destroyed.
    /// </summary>
    private void UnsetAppointAttack()
    {
        UnsetTileMark(false, false);
        // Resetting currentColorType first stops SetTileColor from returning early, so the same
        // color type is applied again, this time without the appoint tint.
        TileAttribute colorType = currentColorType;
        currentColorType = TileAttribute.None;
        SetTileColor(colorType, false);

        
    }

    public GameCampType occupyType {
        get;
        private set;
    }

	public bool isMoving {
		get; set;
	}
	
	/// <summary>
	/// Rest position: each tween-start method kills any running tween and snaps back here, and
	/// SetMovingTypeAdvantage moves it by the same 15 units it moves the tile.
	/// </summary>
	public Vector3 orgLocalPos {
		get; set;
	}

    /// <summary>
    /// Set in SetAttributeResource: true when there is no tile sprite or its alpha is 0.01 or
    /// below.
    /// </summary>
    public bool IsTransparent
    {
        get;
        private set;
    }

    /// <summary>
    /// Taken from the tile sprite's alpha in AwakeGameMapTile and reset to 1 by ChangeTileProperty;
    /// at 0.5 or below, SetTileColor forces every tint to this alpha.
    /// </summary>
    private float tileAlpha = 1.0f;
	public Skill castskill {
        get;
        private set;
    }

    private List<GameObjectDecoration> _gameObjectDecorationList;
    /// <summary>
    /// Created on first access, so callers never see null.
    /// </summary>
    public List<GameObjectDecoration> gameObjectDecorationList
    {
        get
        {
            if (_gameObjectDecorationList == null)
            {
                _gameObjectDecorationList = new List<GameObjectDecoration>();
            }

            return _gameObjectDecorationList;
        }
    }

    public static float TopComponentDepth
    {
        get { return IconDepth; }
    }

    /// <summary>
    /// The argument order is Y, Z, X; for example, (1, 2, 3) gives "MapTile-1-2-3".
    /// </summary>
    public static string MakeTileName(int indexY, int indexZ, int indexX)
	{
		return string.Format("{0}-{1}-{2}-{3}", "MapTile", indexY, indexZ, indexX);
	}


    /// <summary>
    /// Snaps to the rest position and resets the spawn preview height, but leaves any running tween
    /// alive.
    /// </summary>
    public void RevertMapTilePosition()
    {
        reserveAdavantage = BattleAdvantageType.Advantage;
        transform.localPosition = orgLocalPos;
    }

    public bool IsEqualPropertySprite( string resName )
    {
        if (this.reftilename.Equals(resName))
            return true;
        return false;
    }

    /// <summary>
    /// Swaps the tile sprite for a freshly instantiated resource named by resName, keeping the old
    /// sprite's transform and tint, then updates the collider, moving type, movable flag, AI grid
    /// and sprite color lists. If no resource is found, a HUD message is shown and the tile is left
    /// unchanged.
    /// </summary>
    public void ChangeTileProperty(string resName, bool isChangeMoveable)
    {
        ResourceTileChangeManger manager = new ResourceTileChangeManger();
        GameObject resObj = manager.SwitchTileRes(resName);
        if (resObj == null)
        {
            GameGUI SubGui = GUIManager.instance.uiGameGUI;
            SubGui.ShowSystemMessageOnHUD("I don' have resource data ");
            return;
        }


        GameObject instance = GameObject.Instantiate(resObj) as GameObject;
        manager = null;
		if (instance == null)
			return;

        tk2dSprite t = instance.GetComponent<tk2dSprite>();
		if( t == null)
			return;
        // tile still returns the old cached sprite here, because _tile is only replaced a few
        // lines below.
        t.color = tile.color;
		
		
		Transform orgTile = tile.transform;
		Transform obj = instance.transform;
		obj.parent = transform;
		obj.localScale = orgTile.localScale;
		obj.localRotation = orgTile.localRotation;
		obj.localPosition = orgTile.localPosition;
		// Giving the new object the "Tile" name lets the tile getter find it again after the cache
		// is cleared.
		instance.name = TileComponentName;

        tileAlpha = 1.0f;
		_tile = t;
        Color c = _tile.color;
        c.a = tileAlpha;
        _tile.color = c;
        _tile.gameObject.layer =GameDefs.tileRayMask;

		
		
		// Detaching first removes the old sprite from this transform's children at once, so name
		// searches and SetDarkChange below only see the new one.
		orgTile.parent = null;
		// 기존의 Tile Sprite를 파괴시킨다.
		UtilFunc.Destroy(orgTile.gameObject);


		// 재생성된 Tile에 Collider를 붙여준다.
		CreateCollider();

		
		// MovingType 이 변경되었으면 바꿔준다.
        movingType = GameRule.GetMovingTypeFromString(resName);

        // Writes the slot named by TilePropertyPosition.Property; when the flag is true, the AI
        // grid is also asked to reset for this tile.
        generalProps[(int)TilePropertyPosition.Property] = isChangeMoveable;

        if (isChangeMoveable)
        {
            AIManager.instance.EnableResetGrid(this);
        }

        

        // The tint history is dropped and the sprite lists are rebuilt from the current children;
        // an extra white entry is appended to spriteColors, and calling SetComponentColor with
        // white puts each sprite back to its recorded color and sets the occupant to white.
        colorStack.Clear();
        SetDarkChange();
        colorStack.Push(Color.white);
        spriteColors.Add(Color.white);
        SetComponentColor(Color.white, Color.white); 
    }


	/// <summary>
	/// Uses the current count as the suffix; with two decorations present, the result is
	/// "Decoration-2".
	/// </summary>
	public string MakeNextDecorationComponentName() {
		return string.Format("{0}-{1}", DecorationComponentNameHeader, decorationCount);
	}
	
	/// <summary>
	/// A ground sprite alone does not keep the tile; without a tile sprite and without decorations,
	/// AwakeGameMapTile deactivates it.
	/// </summary>
	public bool DoesDeleteWhenInGameMode() {
		return tile == null && decorationCount <= 0;
	}
	
	/// <summary>
	/// Any non-None value also registers the tile with TileCache, so the cache can hold tiles that
	/// carry an attribute.
	/// </summary>
	public void SetAttribute(TileAttribute value, bool useDelay = true) {
		SetAttributeResource(value, useDelay);

        if (value != TileAttribute.None)
        {
            TileCache.AddAttributeTile(this);
        }
	}



    /// <summary>
    /// Only paints the tile with the enemy-affected attribute; no creature is created here.
    /// </summary>
    public void SpawnMonster()
    {
        this.SetAttribute(TileAttribute.AffectedTileWithEnemy, true);
    }

    public void ReMoveble()
    {
        this.SetAttribute(TileAttribute.MovableTile, true);
    }

	/// <summary>
	/// SetAttribute(None) clears visuals only when an attribute was already set, so the explicit
	/// clears after it also remove leftovers when the attribute was already None.
	/// </summary>
	public void ClearAllTileAttibute() {
		SetAttribute(TileAttribute.None);
		ClearTileColor();
		ClearTileMark(true);
		ClearTileEffect(true);
		ClearTileIcon(true);
	}
	
	/// <summary>
	/// Works out which resource type to draw for value: it applies the tint and effect, then stores
	/// the caller's original value as the attribute.
	/// </summary>
	private void SetAttributeResource(TileAttribute value, bool useDelay = true) {
		
		
		TileAttribute inputValue = value;
		// MovableTileInMovingRange는 MovableTile로 취급한다.
		if (value == TileAttribute.NonMovableTileInMovingRange) {
			value = TileAttribute.MovableTile;
		}
		
		// NoneType으로 셋팅하는 경우 이미 셋팅된 Mark는 지운다(Color도 지운다)
		if (attribute != TileAttribute.None && value == TileAttribute.None) {
			ClearTileColor();
			ClearTileMark(useDelay);
			ClearTileEffect(useDelay);
			ClearTileIcon(useDelay);
		} 
		else {
            // The tile is treated as transparent when its sprite is missing or nearly invisible,
            // which overrides any colored attribute below.
            IsTransparent = tile == null || tile.color.a <= 0.01f ? true : false;

			Color tileColor = ResourceManager.GetTileColor(value);
			
			// Effect 타입은 Color가 없다. 이럴 경우 현재 행동에 따른 Effect를 적용해준다.
			Character owner = GameStage.instance.currentMember;
			// Without a current member, or with one whose DropOut is set, the method returns here
			// before AttributeSet, so the stored attribute keeps its previous value.
			if (owner ==null)
				return;
			if( owner.DropOut == true ) return;
			TileAttribute resourceType = value;
			// A valid color means an attribute that has its own tint. A castable or affected tile
			// whose occupant is not a proper target for the current skill falls back to the ally
			// or enemy variant, based on the skill's target type.
			if (Global.IsValidValue(tileColor)) {
				Skill skill = owner.skills.currentSkill;
				Character character = this.character;
				
				
				// 투명 타일이면 바꾼다.
				if (IsTransparent) {
					resourceType = TileAttribute.TransparentTile;
				}
                else if (value == TileAttribute.CastableTile && !skill.IsProperSkillTargetType(owner, character))
				{
					
					if (skill.IsTargetTypeAlly()) {
						resourceType = TileAttribute.CastableTileWithAlly;
					}
					else {
						resourceType = TileAttribute.CastableTileWithEnemy;
					}
				}
                else if (value == TileAttribute.AffectedTile && !skill.IsProperSkillTargetType(owner, character))
				{
					
					if (skill.IsTargetTypeAlly()) {
						resourceType = TileAttribute.AffectedTileWithAlly;
					}
					else {
						resourceType = TileAttribute.AffectedTileWithEnemy;
					}
				}
                else
                {
                    resourceType = value;
                }
			}
			else if (owner.currentAction == ActionPhase.Move) {
				resourceType = TileAttribute.MovableTile;
			}
			else if (owner.currentAction == ActionPhase.TargetOn) {
				Skill skill = owner.skills.currentSkill;
				if (skill.IsTargetTypeAlly()) {
					resourceType = TileAttribute.CastableTileWithAlly;
				}
				else {
					resourceType = TileAttribute.CastableTileWithEnemy;
				}
            }
            else if (owner.currentAction == ActionPhase.Cast)
            {
                Skill skill = owner.skills.currentSkill;
                if (skill.IsTargetTypeAlly())
                {
                    resourceType = TileAttribute.AffectedTileWithAlly;
                }
                else {
                    resourceType = TileAttribute.AffectedTileWithEnemy;
                }
			}
			// The color comes from the remapped resourceType, but the effect is built from value,
			// so one can differ from the other.
			SetTileColor(resourceType);
            SetTileEffect(value, useDelay);
		}
		
		// 최종 TileAttribute는 MovableTileInMovingRange라면 원래 것으로 바꿔준다.
		AttributeSet(inputValue);
	}

    /// <summary>
    /// Checks run in a fixed order: a null owner only needs a tile sprite and the movable flag;
    /// after that come DropOut, tile presence, the movable flag, the player block, then moving-type
    /// rules.
    /// </summary>
    public bool IsMovableTile(Character owner, bool bIsSimulate = false )
    {
        if (owner == null)
            return tile != null && IsPropsMoving; // owner가 없으면 타일 존재와 이동 속성만 확인.

        if (owner.DropOut == true)
            return false;

        if (tile == null) // 이동 타일 자체가 없다면 무조건 이동 불가능
            return false;

        if (IsPropsMoving == false) // 이동 가능타일이 아니면 무조건 이동 불가능
            return false;

        if (IsPropPlayerNotMoveable == true && owner.characterType == CharacterType.Player)
            return false;

        // When GameRule.IsMovingTypeForMoving rejects the tile's type, the tile is open to every
        // owner who got this far, regardless of stats.
        if (!GameRule.IsMovingTypeForMoving(movingType)) // 이동타입이 이동자체를 막는 이동타입(Glacier, Thornbush, Poison, Lava) 이라면 무조건 가능
            return true;

        // In simulation, a player who has a passive for this moving type passes before the stat
        // checks.
        if (bIsSimulate)
        {
            Player playerOwner = owner as Player;
            if (playerOwner != null)
            {
                if (playerOwner.skills.GetMovetypePassive(movingType) == true)
                    return true;
            }
        }

        if (owner.stats.IsMovingTypeCompatible(movingType))
            return true;

        return owner.stats.HasMovingType(movingType);
    }

	/// <summary>
	/// Unlike IsMovableTile, a null creatureData returns true at once, before the tile sprite or
	/// the flags are checked.
	/// </summary>
	public bool IsMovableTileWithData( CreatureData creatureData , bool isPlayer = false ){
		if (creatureData == null)
			return true; // owner가 없으면 무조건 이동가능.


		if (tile == null) // 이동 타일 자체가 없다면 무조건 이동 불가능
			return false;
		
		if (IsPropsMoving == false) // 이동 가능타일이 아니면 무조건 이동 불가능
			return false;

        if (IsPropPlayerNotMoveable == true && isPlayer == true)
            return false;

		if (!GameRule.IsMovingTypeForMoving(movingType)) // 이동타입이 이동자체를 막는 이동타입(Glacier, Thornbush, Poison, Lava) 이라면 무조건 가능
			return true;
		
		// The moving type's byte value must equal one of the creature's three move type slots.
		if ((byte)movingType == creatureData.moveType0
		    || (byte)movingType == creatureData.moveType1 
		    || (byte)movingType == creatureData.moveType2 )
			return true;

		return false;
	}
    public bool IsEnableMovingType(Character owner)
    {
        if (owner != null && owner.DropOut == false)
            return owner.stats.HasMovingType(movingType);
        return false;
    }

    public bool IsEnableMovingType(StatContainer stats)
    {
        return stats.HasMovingType(movingType);
    }

	/// <summary>
	/// Only Player0 and Opponent0 are matched, against a Player or a Monster occupant; any other
	/// camp always yields false.
	/// </summary>
	public bool IsMoveableTileWithCamp(GameCampType campType) {
		bool isMyCharacter = false;
		
		switch (campType) {
		case GameCampType.Player0: isMyCharacter = character is Player; break;
		case GameCampType.Opponent0: isMyCharacter = character is Monster; break;
		}
		
		
		if (!IsPropsMoving || !isMyCharacter) {
			return false;
		}
		return true;
	}

    /// <summary>
    /// The occupant check includes items, so an item on the tile blocks spawning unless its DropOut
    /// is set.
    /// </summary>
    public bool IsEnableToSpawn()
    {
        return (character == null || character.DropOut == true) && IsMovableTile(null);
    }

    public bool IsEnableToMove()
    {
        // The tile must be marked MovableTile and hold no player, monster or map object; items do
        // not block.
        bool isEnableToMove = !HasCharacterIgnoreItem && attribute == TileAttribute.MovableTile;

        return isEnableToMove;

    }

    public bool IsEnableToTargetOn()
    {
        return attribute == TileAttribute.CastableTileWithAlly ||
            attribute == TileAttribute.CastableTileWithEnemy;
    }

    public bool IsEnableToCast()
    {
        return attribute == TileAttribute.AffectedTileWithAlly ||
            attribute == TileAttribute.AffectedTileWithEnemy;
    }

    /// <summary>
    /// Requires the tile not to be an occupation tile, to have no portal, and to have a changeable
    /// moving type.
    /// </summary>
    public bool IsEnableToChaneTile()
    {
        const bool isCheck = true;

        return !forOccupation && portal == null && IsEnableToChangeMovingType() == isCheck;
    }

    public bool IsEnableToChangeMovingType()
    {
        // This range check uses the enum's underlying values, so it covers every MovingType
        // declared from Land through Poison, plus DeepWater.
        if (movingType >= MovingType.Land && movingType <= MovingType.Poison)
            return true;

        if (movingType == MovingType.DeepWater)
            return true;

        return false;
    }

	/// <summary>
	/// Any moving type not listed returns null.
	/// </summary>
	public static string GetTileNameByMoveType(MovingType MoveType)
	{
		switch (MoveType)
		{
		case MovingType.Land:
			return "Land";
		case MovingType.Plain:
			return "Plain";
		case MovingType.Water:
			return "Water";
		case MovingType.Swamp:
			return "Swamp";
		case MovingType.Glacier:
			return "Glacier";
		case MovingType.Thornbush:
			return "Thornbush";
		case MovingType.Lava:
			return "Lava";
		case MovingType.Poison:
			return "Poison";
		case MovingType.DeepWater:
			return "DeepWater";
		default:
			return null;
		}
	}
	#region for compare
	
	public bool IsEqualMark(TileAttribute rhs) {
		return currentMarkType == rhs;
	}
	
	
	/// <summary>
	/// Names of objects created from a prefab carry a "(Clone)" suffix; it is stripped, along with
	/// every space, before comparing, so "MapTile-0-1-2 (Clone)" matches "MapTile-0-1-2".
	/// </summary>
	public bool IsEqualTile(string rhs) {
		if (name.Equals(rhs)) {
			return true;
		}
		// Prefab에서 Instantiate 된 것일 경우
		if (name.Contains("(Clone)")) {
			string cloneTileName = name.Replace(" ", string.Empty).Replace("(Clone)", string.Empty);
			if (cloneTileName.Equals(rhs)) {
				return true;
			}
		}
		return false;
	}
	
	public bool IsEqualTile(GameMapTile getTile) {
		if (getTile == null)
			return false;
		
		return IsEqualTile(getTile.name);
	}
	
	public bool IsEqualTile(GameMapPortal rhs) {
		return IsEqualTile(rhs.name);
	}
	
	/// <summary>
	/// Treats the ally, enemy and plain forms of castable, and likewise of affected, as one kind;
	/// SelectedObject matches any value except None and the two non-movable ones; every other
	/// attribute must match exactly.
	/// </summary>
	public bool IsEqualKindOfAttribute(TileAttribute rhs) {
		switch (attribute) {
		case TileAttribute.SelectedObject:
			return (rhs != TileAttribute.None && rhs != TileAttribute.NonMovableTile && rhs != TileAttribute.NonMovableTileInMovingRange);
		case TileAttribute.MovableTile:
            return rhs == TileAttribute.MovableTile;
		case TileAttribute.AffectedTile:
		case TileAttribute.AffectedTileWithAlly:
		case TileAttribute.AffectedTileWithEnemy:
			return (rhs == TileAttribute.AffectedTile || rhs == TileAttribute.AffectedTileWithAlly || rhs == TileAttribute.AffectedTileWithEnemy);
		case TileAttribute.CastableTile:
		case TileAttribute.CastableTileWithAlly:
		case TileAttribute.CastableTileWithEnemy:
			return (rhs == TileAttribute.CastableTile || rhs == TileAttribute.CastableTileWithAlly || rhs == TileAttribute.CastableTileWithEnemy);
		default:
			return (attribute == rhs);
		}
	}
	
	#endregion
	

 

	/// <summary>
	/// Returns a code, not always a true count: 0 with no occupants and the real length above
	/// three; otherwise 1 when the occupants are only the owner and/or an item, and 3 when anyone
	/// else is there.
	/// </summary>
	public int GetCharcterCount(Character owner) {
		

		Character[] characterOfTiles = GetComponentsInChildren<Character>();
		if (characterOfTiles == null)
			return 0;
		if (characterOfTiles.Length > 3 ||
		    characterOfTiles.Length < 1) {
			return characterOfTiles.Length;
		}
		// A lone occupant gives 1 if it is the owner or an item, otherwise 3.
		if (characterOfTiles.Length == 1) {
			if (characterOfTiles[0] == owner)
				return 1;
            else if (characterOfTiles[0] as MapItem != null)
				return 1;
			else
				return 3;
		}

		// With two or three occupants, only the first two are checked: owner plus item gives 1,
		// anything else gives 3, such as owner plus monster or two items.
		bool hasMapItem = false;
		bool hasCharacter = false;
        if (characterOfTiles[0] as MapItem != null || characterOfTiles[1] as MapItem != null)
		{
			hasMapItem = true;
		}
		if (characterOfTiles[0] == owner || characterOfTiles[1] == owner)
		{
			hasCharacter = true;
		}
		if (hasMapItem && hasCharacter)
		{
			return 1;
		}
		return 3;
	}
	
	public void InitOccupyType(GameCampType campType) {
		occupyType = campType;
	}

	/// <summary>
	/// Replaces the last two characters of the current sprite name with "03" for Opponent0 or "02"
	/// for Player0; any other camp gets nothing appended back. The result of SetSprite is ignored.
	/// </summary>
	public void SetOccupyType(GameCampType campType) {
		occupyType = campType;
		string orgResName = tile.CurrentSprite.name;
		orgResName = orgResName.Remove(orgResName.Length - 2);
		switch (occupyType) {
			case GameCampType.Opponent0:
				orgResName = string.Format("{0}{1}", orgResName, "03");
				break;
			case GameCampType.Player0:
		 		orgResName = string.Format("{0}{1}", orgResName, "02");
				break;
		}
        if (!tile.SetSprite(orgResName))
        {
          
        }
	}
	
	/// <summary>
	/// Builds a Skill with no owning character from the data found for skillProperty; a missing id
	/// or missing data leaves castskill as it was.
	/// </summary>
	public void SetSkillData() {
		if (skillProperty <= -1)
			return;
		SkillData data = SkillDataManager.GetData(skillProperty);
		if (data == null)
			return;
		castskill = new Skill(null, data, -1, SkillFromType.Character);
	}
	
	public SkillEffectType GetSkillEffectType() {
		if (skillProperty <= -1)
			return SkillEffectType.None;
		
		// Uses castskill's data when SetSkillData has run; otherwise it looks the data up again.
		// It returns the type of the first non-null effect among slots 0 to 3.
		SkillData skillData = (castskill == null) ? SkillDataManager.GetData(skillProperty) : castskill.data;
		if(skillData != null) {
			for(int i = 0; i < 4; i++)
			{
				SkillEffectTable effectSkill = SkillDataManager.GetEffectWithIndex(skillData, i);
				if(effectSkill != null)
				{
					return (SkillEffectType)effectSkill.skillEffectType;
				}
			}
		}
		return SkillEffectType.None;
	}
	
	/// <summary>
	/// Maintains colorStack: InvalidColor pops one tint and shows the one below, while a new color
	/// is pushed and shown only when it differs from the current top, so repeating a color does not
	/// grow the stack.
	/// </summary>
	private void SetColor(Color tileColor, Color characterColor) {
		// 리셋시 다른 요소에 의해 덮어씌워졌을 수 있기 때문에 호출.
		StoreInitialColor();
		
		
		// 이전 색상으로 되돌리기
		if (tileColor == Global.InvalidColor) {
			// The check needs more than one entry, so the tile's base color at the bottom is never
			// popped.
			if (colorStack.Count > 1) {
				colorStack.Pop();
				SetComponentColor(colorStack.Peek(), Global.InvalidColor);

				if (colorStack.Count <= 0)
					colorStack = null;
			}
		}
		// 새로운 색상을 더하기
		else if (tileColor != colorStack.Peek()) {
			colorStack.Push(tileColor);
			SetComponentColor(tileColor, characterColor);
		}
	}

	
	/// <summary>
	/// White means "restore": each sprite gets back its recorded color. Any other color tints every
	/// listed sprite the same. The first Character among the children is recolored only when
	/// characterColor is valid.
	/// </summary>
	private void SetComponentColor(Color tileColor, Color characterColor) {
		if (spriteComponents != null && spriteColors != null) {
			for (int i = 0; i < spriteComponents.Count; i++) {
				spriteComponents[i].color = (tileColor == Color.white) ? spriteColors[i] : tileColor;
			}
		}
		
		
		// Color가 invalid한 상황이라면 (unsetColor) 하지 않는다.
		// SetColor를 SetAttribute에서 가져와서
		// 캐릭터 색상을 바꾸는 경우가 생겼기 때문에 확인 필요.
		Character character = GetComponentInChildren<Character>();
        if (character != null && character.DropOut == false && characterColor != Global.InvalidColor)
        {
			character.assets.color = characterColor;
		}
	}
	
	/// <summary>
	/// Runs before every SetColor, so the first tint always has the tile's own color, or white with
	/// no tile, underneath it to return to.
	/// </summary>
	private void StoreInitialColor() {
		// 색상이 없을 경우에만 컬러를 저장한다.
		if (colorStack.Count == 0) {
			colorStack.Push((tile != null) ? tile.color : Color.white);
		}
	}
	
	#region Animation of Tile
	/// <summary>
	/// Raises the tile by tileWaveHeight + tileWaveHeightOffset * index and then drops it by the
	/// same amount; for example, a height of 10, an offset of 2 and index 3 give a 16-unit rise.
	/// Killing a running tween first makes the rise start from the rest position.
	/// </summary>
	public void ShowTileWaveEffect(int index, float delay = 0.0f) {
		// 이미 애니메이션중이면 애니메이션을 종료해준다.
		if (HOTween.IsTweening(transform)) {
			HOTween.Kill(transform);
			transform.localPosition = orgLocalPos;
		}
		
		float offsetY = GameRule.instance.tileWaveHeight + GameRule.instance.tileWaveHeightOffset * index;
		
		// Tile Wave Effect
		Vector3 destination = transform.localPosition + new Vector3 (0, offsetY, 0);
		float time = GameRule.instance.tileWaveTime;
        HOTween.To(transform, time, new TweenParms()
			.Prop("localPosition", destination)
			.OnComplete(new TweenDelegate.TweenCallback(
				() => {EndTileWaveEffect(offsetY, time);}
			))
			.Delay(GameRule.instance.tileWaveDelay + delay)
			.Ease(GameRule.instance.tileWaveEaseType)
			);
	}

	/// <summary>
	/// Moves down from wherever the tile is when the rise completes, over the same time, using the
	/// ease type one enum value below the rising one.
	/// </summary>
	private void EndTileWaveEffect(float offsetY, float time) {
		offsetY = -offsetY;

		Vector3 destination = transform.localPosition + new Vector3 (0, offsetY, 0);
		HOTween.To(transform, time, new TweenParms()
		           .Prop("localPosition", destination)
		           .Ease(GameRule.instance.tileWaveEaseType - 1)
			);
	}

    /// <summary>
    /// Lifts the tile by the configured offset; when the rise completes, the tile is moved 25 units
    /// toward negative z.
    /// </summary>
    public void ShowAwakeningAttackStartTileEffect()
    {
        // 이미 애니메이션중이면 애니메이션을 종료해준다.
        if (HOTween.IsTweening(transform))
        {
            HOTween.Kill(transform);
            transform.localPosition = orgLocalPos;
        }

        float offsetY =  GameRule.instance.awakeningAttackTileHeightOffset;

        Vector3 destination = transform.localPosition + new Vector3(0, offsetY, 0);
        float time = GameRule.instance.awakeningAttackStartTileAnimationTime;
        HOTween.To(transform, time, new TweenParms()
            .Prop("localPosition", destination)
            .OnComplete(new TweenDelegate.TweenCallback(
                () => { transform.localPosition = transform.localPosition + new Vector3(0, 0, -AwakeningAttackTileZOffset); }
            ))
            .Ease(GameRule.instance.awakeningAttackStartTileAnimationTimeEaseType)
            );

    }

    /// <summary>
    /// Adds the 25 z units back before lowering, which assumes the start effect's completion
    /// already took them off.
    /// </summary>
    public void ShowAwakeningAttackEndTileEffect()
    {
        // 이미 애니메이션중이면 애니메이션을 종료해준다.
        if (HOTween.IsTweening(transform))
        {
            HOTween.Kill(transform);
            transform.localPosition = orgLocalPos;
        }

        // 일단 애니메이션 시작 전 z축을 다시 복원.
        transform.localPosition = transform.localPosition + new Vector3(0, 0, AwakeningAttackTileZOffset);

        float offsetY = -GameRule.instance.awakeningAttackTileHeightOffset;

        Vector3 destination = transform.localPosition + new Vector3(0, offsetY, 0);
        float time = GameRule.instance.awakeningAttackEndTileAnimationTime;
        HOTween.To(transform, time, new TweenParms()
            .Prop("localPosition", destination)
            .Ease(GameRule.instance.awakeningAttackEndTileAnimationEaseType)
            );
    }


    public void ResetTweenAnimation() {
        
        if (HOTween.IsTweening(transform))
        {
            HOTween.Kill(transform);
            transform.localPosition = orgLocalPos;
        }
    }

    /// <summary>
    /// Height changes only when crossing the Advantage boundary: leaving Advantage lowers the tile
    /// 15 units, entering it raises 15, and a change between two non-Advantage values tweens by 0.
    /// orgLocalPos moves by the same amount, so later snaps keep the new height.
    /// </summary>
    public void SetMovingTypeAdvantage(BattleAdvantageType newAdvantageType)
    {
        if (advantageType == newAdvantageType) return;
        
        float offsetY = 0;
        if ((newAdvantageType != BattleAdvantageType.Advantage) && (advantageType == BattleAdvantageType.Advantage))
        {
            offsetY = -15f;
        }
        else if ((newAdvantageType == BattleAdvantageType.Advantage) && (advantageType != BattleAdvantageType.Advantage))
        {
            offsetY = 15f;
        }

        Vector3 destination = transform.localPosition + new Vector3(0, offsetY, 0);

        HOTween.To(transform, TileHeightAnimationTime, new TweenParms()
            .Prop("localPosition", destination) 
            .Ease(EaseType.EaseOutBounce)
            );
        advantageType = newAdvantageType;
        orgLocalPos += new Vector3(0f, offsetY, 0f);
    }

    /// <summary>
    /// Preview before spawn: the tile is snapped to its rest position even when nothing changes,
    /// and it is then offset relative to reserveAdavantage; orgLocalPos is not changed, so
    /// RevertMapTilePosition undoes the preview.
    /// </summary>
    public void SetMovingTypeAdvantageBeforeSpawn(BattleAdvantageType newAdvantageType)
    {
        transform.localPosition = orgLocalPos;
        if (this.reserveAdavantage == newAdvantageType) return;

        float offsetY = 0;
        if ((newAdvantageType != BattleAdvantageType.Advantage) && (this.reserveAdavantage == BattleAdvantageType.Advantage))
        {
            offsetY = -15f;
        }
        else if ((newAdvantageType == BattleAdvantageType.Advantage) && (this.reserveAdavantage != BattleAdvantageType.Advantage))
        {
            offsetY = 15f;
        }

        Vector3 destination = transform.localPosition + new Vector3(0, offsetY, 0);

        HOTween.To(transform, TileHeightAnimationTime, new TweenParms()
            .Prop("localPosition", destination)
            .Ease(EaseType.EaseOutBounce)
            );
        this.reserveAdavantage = newAdvantageType;
    }

    public void ResetAdvantageBeforeSpawn()
    {
        this.reserveAdavantage = BattleAdvantageType.Advantage;
    }


    /// <summary>
    /// Only two height levels exist, Advantage and everything else, so any two non-Advantage values
    /// count as the same height.
    /// </summary>
    public bool HasSameAdvantageHeight(GameMapTile other)
    {
        if (other == null) return false;

        return ((this.advantageType == BattleAdvantageType.Advantage) && (other.advantageType == BattleAdvantageType.Advantage)) 
            || ((this.advantageType != BattleAdvantageType.Advantage) && (other.advantageType != BattleAdvantageType.Advantage));
    }

    public bool HasLowerAdvantageHeightThen(GameMapTile other)
    {
        if (other == null) return false;

        return (this.advantageType != BattleAdvantageType.Advantage) && (other.advantageType == BattleAdvantageType.Advantage);
    }

    public bool HasUpperAdvantageHeightThen(GameMapTile other)
    {
        if (other == null) return false;

        return (this.advantageType == BattleAdvantageType.Advantage) && (other.advantageType != BattleAdvantageType.Advantage);
    }

	#endregion
	
	
	#region for store routine
	/// <summary>
	/// Without portals, this is the grid Manhattan distance; for example, from (0,0,0) to (1,2,3)
	/// gives 6. With portals, it sums the steps of each floor segment returned by AIManager and
	/// stays -1 when no path is found.
	/// </summary>
	public int GetDistance(int indexY, int indexZ, int indexX, bool withpathportal=false) {
		int distance = -1;
		if (withpathportal)
		{
			GameMapTile destination = GameStage.currentMap[indexY, indexZ, indexX];
			List<PathFinderFloor> path = AIManager.instance.FindPathWithPortal(this.character, this, destination);
			if (path != null)
			{
				foreach (PathFinderFloor floor in path)
				{
					if (floor != null)
					{
						if (Global.IsInvalidValue(distance))
							distance = 0;
                        // Each floor's node list includes its start node, so its step count is
                        // Count - 1.
                        distance += (floor.path.Count-1);
					}
				}
				path.Clear();
				path = null;
			}
		}
		else
		{
			distance = Mathf.Abs(indexY - this.indexY) + Mathf.Abs(indexZ - this.indexZ) + Mathf.Abs(indexX - this.indexX);
		}
		return distance;
	}

	public int GetDistance(GameMapTile rhs, bool withpathportal=false) {

		// A missing target gives int.MaxValue so that callers taking the minimum skip it.
		if (rhs == null)
			return int.MaxValue;
		return GetDistance(rhs.indexY, rhs.indexZ, rhs.indexX, withpathportal);
	}
	
	public int GetDistanceWithPath(GameMapTile rhs) {
		
		if (rhs == null)
		{
			return int.MaxValue;
		}
		int distance = int.MaxValue;
		
		GameMapTile destination = GameStage.currentMap[rhs.indexY, rhs.indexZ, rhs.indexX];
		if (destination == null)
		{
			return int.MaxValue;
		}
		
		
		// Pathing may end on an occupied destination only when the occupant is a Player.
		bool canMoveToOccupied = (destination.character != null) ? destination.character.characterType == CharacterType.Player : false;
		List<PathFinderNode> path = GameStage.currentMap.FindPath(this, destination, canMoveToOccupied);
		if (path != null)
		{
            // The path includes the start node, so the step count is one less; with no path,
            // int.MaxValue is returned.
            distance = path.Count - 1;
		}
		return distance;
		
	}

    /// <summary>
    /// The distance is measured along the facing axis: X for FrontLeft or BackRight, Z for BackLeft
    /// or FrontRight, otherwise the X plus Z Manhattan distance. For example, facing FrontLeft with
    /// the center at x 5 and this tile at x 2 gives 3.
    /// </summary>
    public int GetDistanceFromFront(Character center)
    {
        GameMapTile centerTile = center.assets.tile;
        DirectionType direction = center.assets.direction;

        int from =
            (direction == DirectionType.FrontLeft || direction == DirectionType.BackRight) ? (this.indexX - centerTile.indexX) :
            (direction == DirectionType.BackLeft || direction == DirectionType.FrontRight) ? (this.indexZ - centerTile.indexZ) :
            Mathf.Abs(this.indexZ - centerTile.indexZ) + Mathf.Abs(this.indexX - centerTile.indexX);

        return Mathf.Abs(from);
    }

    public int GetDistanceFromFront(GameMapTile centerTile, DirectionType frontDirection)
    {
        int from =
            (frontDirection == DirectionType.FrontLeft || frontDirection == DirectionType.BackRight) ? (this.indexX - centerTile.indexX) :
            (frontDirection == DirectionType.BackLeft || frontDirection == DirectionType.FrontRight) ? (this.indexZ - centerTile.indexZ) :
            Mathf.Abs(this.indexZ - centerTile.indexZ) + Mathf.Abs(this.indexX - centerTile.indexX);

        return Mathf.Abs(from);
    }

    /// <summary>
    /// Uses the axis across the facing: Z for FrontLeft or BackRight, X for BackLeft or FrontRight;
    /// any other direction gives int.MaxValue.
    /// </summary>
    public int GetDistanceFromSide(Character center)
    {
        GameMapTile centerTile = center.assets.tile;
        DirectionType direction = center.assets.direction;

        int from =
             (direction == DirectionType.FrontLeft || direction == DirectionType.BackRight) ? (this.indexZ - centerTile.indexZ) :
            (direction == DirectionType.BackLeft || direction == DirectionType.FrontRight) ? (this.indexX - centerTile.indexX) :
            int.MaxValue;

        return Mathf.Abs(from);
    }

    /// <summary>
    /// Returns how far, in degrees from 0 to 180, this tile lies off the center character's facing
    /// angle; a null or dropped center, or the center's own tile, gives 0.
    /// </summary>
    public int GetAngleFromFront(Character center)
    {
		if (center == null)
			return 0;
		if (center.DropOut == true)
			return 0;
        GameMapTile centerTile = center.assets.tile;

        if (this == centerTile)
            return 0;

        int centerAngle = (int)(center.assets.angle);

        int mapLength = GameStage.currentMap.mapLength;
        // Z is flipped with mapLength so that grid rows map onto a 2D plane, and the angle is
        // taken from the center tile to this one.
        int angleFromPosition = (int)UtilFunc.GetAngle(new Vector2(centerTile.indexX, mapLength - centerTile.indexZ), new Vector2(this.indexX, mapLength - this.indexZ));
        // The bearing is reversed and rotated by 225, then the facing is subtracted; for example,
        // a bearing of 90 and a facing of 0 give 45, then 45, then 45. Intermediate values can go
        // negative, which the final Abs folds back.
        angleFromPosition = (360 - angleFromPosition - 225) % 360;
        angleFromPosition = (360 + angleFromPosition - centerAngle)%360;    // 센터 기준에서 몇도만큼 떨어져있는지 구한다.
        angleFromPosition = (angleFromPosition > 180) ? (360 - angleFromPosition) : (angleFromPosition);        // 각도를 0~180 도로 변형

        return Mathf.Abs( angleFromPosition );
    }

    /// <summary>
    /// Returns the angle in whole degrees, from 0 to 180, between the X axis and the vector from
    /// this tile to (pathX, pathZ); for example, a step of +1 X and +1 Z gives 45. The same cell
    /// returns 0 before the division by a zero length.
    /// </summary>
    public int GetAngleFromFront(int pathX, int pathZ, float frontAngle)
    {
        if (pathX == indexX && pathZ == indexZ)
            return 0;

        float X = pathX - indexX;
        float Z = pathZ - indexZ;

        float Hypotenuse = Mathf.Sqrt(X * X + Z * Z);
        int angle = Mathf.RoundToInt(Mathf.Acos( X / Hypotenuse ) * 180 / Mathf.PI);

        return angle;
    }

    /// <summary>
    /// Gives the angle a sign: negative when this tile's X is greater than the destination's; for
    /// example, a step of -1 X and +1 Z gives -135.
    /// </summary>
    public int GetAngleFromFront(GameMapTile destTile)
    {
        int angle = GetAngleFromFront(destTile.indexX, destTile.indexZ, 45f);
       
        if (indexX > destTile.indexX)
            return -angle;
        else
            return angle;
    }
   
    /// <summary>
    /// Tests whether this tile lies on the given side of characterTile. Straight directions need a
    /// shared row or column; the four diagonal directions need an exact diagonal, where the X and Z
    /// offsets are equal in size and so give 45 or 135 degrees. The character's own tile always
    /// passes.
    /// </summary>
    public bool IsTileFromFront(GameMapTile characterTile, DirectionType directionType)
    {
        int centerIndexX = characterTile.indexX;
        int centerIndexZ = characterTile.indexZ;
        int angleFromPosition = Mathf.Abs(GetAngleFromFront(characterTile));

        bool isMesh = false;
        if (angleFromPosition == 45 || angleFromPosition == 135 || angleFromPosition == 225 || angleFromPosition == 315) 
            isMesh = true;

        if (this.indexX == centerIndexX && centerIndexZ == this.indexZ)
        {
            return true;
        }

        switch (directionType)
        {
            case DirectionType.Front:
                {
                    if (isMesh && (this.indexZ < centerIndexZ && this.indexX < centerIndexX))
                        return true;
                }
                break;
            case DirectionType.FrontLeft:
                {
                    if (this.indexZ == centerIndexZ && this.indexX < centerIndexX)
                        return true;
                }
                break;
            case DirectionType.Left:
                {
                    if (isMesh && (this.indexZ > centerIndexZ && this.indexX < centerIndexX))
                        return true;
                }
                break;
            case DirectionType.BackLeft:
                {
                    if (this.indexZ > centerIndexZ && this.indexX == centerIndexX)
                        return true;
                }
                break;
            case DirectionType.Back:
                {
                    if (isMesh && (this.indexZ > centerIndexZ && this.indexX > centerIndexX))
                        return true;
                }
                break;
            case DirectionType.BackRight:
                {
                    if (this.indexZ == centerIndexZ && this.indexX > centerIndexX)
                        return true;
                }
                break;
            case DirectionType.Right:
                {
                    if (isMesh && (this.indexZ < centerIndexZ && this.indexX > centerIndexX))
                        return true;
                }
                break;
            case DirectionType.FrontRight:
                {
                    if (this.indexZ < centerIndexZ && this.indexX == centerIndexX)
                        return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Classifies anotherTile by the sign of its Z and X offsets from this tile; unlike
    /// IsTileFromFront, diagonals need no exact 45-degree line, and the same cell falls through to
    /// Front.
    /// </summary>
    public DirectionType FindDirectionType(GameMapTile anotherTile)
    {
        int otherTileX = anotherTile.indexX;
        int otherTileZ = anotherTile.indexZ;

        if (this.indexZ < otherTileZ && this.indexX < otherTileX)
                return DirectionType.Front;

        if (this.indexZ == otherTileZ && this.indexX < otherTileX)
                return DirectionType.FrontLeft;

        if (this.indexZ > otherTileZ && this.indexX < otherTileX)
                return DirectionType.Left;
        
        if (this.indexZ > otherTileZ && this.indexX == otherTileX)
                return DirectionType.BackLeft;

        if (this.indexZ > otherTileZ && this.indexX > otherTileX)
                return DirectionType.Back;

        if (this.indexZ == otherTileZ && this.indexX > otherTileX)
            return DirectionType.BackRight;

        if (this.indexZ < otherTileZ && this.indexX > otherTileX)
                return DirectionType.Right;
            
        if (this.indexZ < otherTileZ && this.indexX == otherTileX)
                return DirectionType.FrontRight;

        return DirectionType.Front;
    }

    #endregion

	
	
	#region Unity routine
	
	void Awake ()
    {
	}
	
	void Start ()
	{
	}
	
	void OnEnable () {

	}
	
	void OnDisable() {

	}
	
	/// <summary>
	/// Tears down the sprite components and the color state when Unity destroys the object.
	/// </summary>
	void OnDestroy() {
		RemoveTileData();
	}
	
	/// <summary>
	/// Destroys the tk2dSprite on each direct child and every sprite in spriteComponents, which can
	/// include grandchildren, then drops the lists and colorStack; after this, color reports white.
	/// </summary>
	void RemoveTileData() {
		if (_tile != null) {
			_tile = null;
		}
				
		foreach (Transform child in transform) {
			
			tk2dSprite spriteComponent = child.GetComponent<tk2dSprite>();
			if (spriteComponent != null) {
				UtilFunc.Destroy(spriteComponent);
			}
		}
		
		if (spriteComponents != null) {
			for (int i = 0; i < spriteComponents.Count; i++) {
				if (spriteComponents[i] != null) {
					UtilFunc.Destroy(spriteComponents[i]);
				}
			}
			spriteComponents.Clear();
			spriteComponents = null;
		}
		
		if (spriteColors != null) {
			spriteColors.Clear();
			spriteColors = null;
		}
		
		if (colorStack != null) {
			colorStack.Clear();
			colorStack = null;
		}

        gameObject.isStatic = false;
	}
	#endregion



    /// <summary>
    /// Prepares the tile for play. Tiles with no tile sprite and no decorations are deactivated.
    /// Others record their rest position and alpha, get a collider and have their input hidden.
    /// Both paths then rebuild the sprite color lists and set the height baseline to Advantage.
    /// </summary>
    public void AwakeGameMapTile()
    {
        if (DoesDeleteWhenInGameMode())
        {
            gameObject.SetActive(false);
        }
        else {

            orgLocalPos = transform.localPosition;

            if (tile != null)
                tileAlpha = tile.color.a;



            gameObject.SetActive(true);
            

            if (tile != null)
            {
                CreateCollider();
            }

            if (input != null)
            {
                input.SetActive(false);
            }
            
        }

        SetDarkChange();

        advantageType = BattleAdvantageType.Advantage;
    }

    /// <summary>
    /// Needs a tile sprite; it adds a MeshCollider if none exists and assigns the tile plane mesh
    /// either way.
    /// </summary>
    private void CreateCollider()
    {
        MeshCollider tileMesh = tile.GetComponent<MeshCollider>();
        if (tileMesh == null)
        {
            tileMesh = tile.gameObject.AddComponent<MeshCollider>();
            tileMesh.sharedMesh = ResourceUtil.LoadTilePlaneMesh();
        }
        else
        {
            tileMesh.sharedMesh = ResourceUtil.LoadTilePlaneMesh();
        }
    }

    /// <summary>
    /// Rebuilds spriteComponents and spriteColors from the direct children and their immediate
    /// children, skipping names containing "TileIcon"; colors are read as they are now, so this
    /// must run while the sprites show their own colors.
    /// </summary>
    private void SetDarkChange()
    {
        if (spriteComponents != null)
        {
            spriteComponents.Clear();
        }

        if (spriteColors != null)
        {
            spriteColors.Clear();
        }

        foreach (Transform child in transform)
        {
            tk2dSprite sprite = child.GetComponent<tk2dSprite>();
            if (sprite != null && !sprite.name.Contains("TileIcon"))
            {
                if (spriteComponents == null)
                {
                    spriteComponents = new List<tk2dSprite>();
                }
                spriteComponents.Add(sprite);


                if (spriteColors == null)
                {
                    spriteColors = new List<Color>();
                }
                spriteColors.Add(sprite.color);

                // Grandchildren are only scanned under a child that has its own qualifying sprite.
                foreach (Transform grandChild in child)
                {
                    sprite = grandChild.GetComponent<tk2dSprite>();
                    if (sprite != null && !sprite.name.Contains("TileIcon"))
                    {
                        spriteComponents.Add(sprite);
                        spriteColors.Add(sprite.color);
                    }
                }

                
            }

           
        }

    }
	
	/// <summary>
	/// Returns early when the type matches the current one; if no mark resource exists for the new
	/// type, the old mark stays and currentMarkType is left unchanged.
	/// </summary>
	public void SetTileMark(TileAttribute markType, bool useDelay = true)
	{
		if (currentMarkType == markType) {
			return;
		}
		
		
		// 새로 Create된 타일 마크가 없을 경우 이전 마크를 그대로 둔다.
		GameObject newMark = ResourceManager.CreateTileMark(markType);
		if (newMark == null) {
			return;
		}
		if (mark != null) {
			Destroy(mark);
		}
		mark = newMark;
		
		SetProertiesOfGameObjectOnTile(mark, MarkDepth);
		
		currentMarkType = markType;
	}
	
	/// <summary>
	/// Reparenting can alter the local scale, so the prefab's scale is reapplied. The object is
	/// centered at z = -depth, tilted about world X by the map's slope, and then turned 45 degrees
	/// about its own Z.
	/// </summary>
	private void SetProertiesOfGameObjectOnTile(GameObject go, int depth) {
		Vector3 scale = go.transform.localScale;
		Transform obj = go.transform;
		obj.parent = gameObject.transform;
		obj.localPosition = new Vector3(0, 0, -depth);
		obj.localScale = scale;
		obj.Rotate(GameStage.currentMap.blockSlopeAngle, 0, 0, Space.World);
		obj.Rotate(0, 0, 45, Space.Self);
	}
	
	/// <summary>
	/// While any appoint owner remains, appoint-type marks survive a normal unset; passing unsetAll
	/// true removes them anyway.
	/// </summary>
	private void UnsetTileMark( bool useDelay = true, bool unsetAll = false) {
        if (unsetAll == false && AppointAttack == true)
        {
            if (currentMarkType == TileAttribute.AppointAttack || currentMarkType == TileAttribute.AllAppointAttack || currentMarkType == TileAttribute.OpponentAppointAttack)
                return;
        }

		currentMarkType = TileAttribute.None;
		
		if (mark != null) {
			Destroy(mark);
		}
		mark = null;
	}
	public void ClearTileMark(bool useDelay = true) {
		UnsetTileMark(useDelay);
	}
	
	/// <summary>
	/// TeleportAffectedTile is ignored and the current effect stays. When no resource exists, the
	/// type is still recorded, so repeated calls with that type return early.
	/// </summary>
	public void SetTileEffect(TileAttribute effectType, bool useDelay = true) {
		if (currentEffectType == effectType) {
			return;
		}
		
		if (effectType == TileAttribute.TeleportAffectedTile)
		{
			return;
		}
		
		
		
		if (effect != null) {
			Destroy(effect);
		}
		effect = ResourceManager.CreateTileEffect(effectType);
		if (effect == null) {
			currentEffectType = effectType;
			return;
		}
		SetProertiesOfGameObjectOnTile(effect, EffectDepth);
		currentEffectType = effectType;
	}

    //스킬에 대한 타겟팅 확인.

    public void SetEffectEnableSkillTarget(TileAttribute effectType)
    {
        // Kept apart from the main effect slot so that skill-target feedback can be shown or
        // hidden without disturbing attribute effects; it is placed at the same depth.
        if (reconizeEffect != null) {
            Destroy(reconizeEffect);
        }
        reconizeEffect = ResourceManager.CreateTileEffect(effectType);
        if (reconizeEffect == null) {
            return;
        }

        SetProertiesOfGameObjectOnTile(reconizeEffect, EffectDepth);
    }

    public void ClearReconizeTileEffect()
    {
        if (reconizeEffect != null)
        {
            Destroy(reconizeEffect);
        }
    }

    /// <summary>
    /// Hides by moving the effect to (20000, 20000) and keeps its z, rather than deactivating it.
    /// </summary>
    public void ShowHideReconizeTileEffect(bool IsShow)
    {
        if (reconizeEffect == null) return;

        var effectPos = reconizeEffect.transform.localPosition;
        if (IsShow)
        {
            reconizeEffect.transform.localPosition = new Vector3(0, 0, effectPos.z);
        }
        else
        {
            reconizeEffect.transform.localPosition = new Vector3(20000, 20000, effectPos.z);
        }
    }

    /// <summary>
    /// Also removes the lock-on effect, which has no clear method of its own.
    /// </summary>
    public void UnsetTileEffect( bool useDelay = true) {
		currentEffectType = TileAttribute.None;
		
		if (effect != null) {
			Destroy(effect);
		}
		effect = null;
		
		if (effectLockon != null) {
			Destroy(effectLockon);
		}
		effectLockon = null;
	}
	
	public void ClearTileEffect(bool useDelay = true) {
		UnsetTileEffect(useDelay);
	}
	
	/// <summary>
	/// Each call replaces any existing lock-on object.
	/// </summary>
	public void SetLockonEffect()
	{
		if (effectLockon != null)
		{
			Destroy(effectLockon);
		}
		effectLockon = ResourceManager.CreateTileEffect(TileAttribute.LockonObject);
		if (effectLockon == null)
		{
			return;
		}
		SetProertiesOfGameObjectOnTile(effectLockon, LockonEffectDepth);
	}

	public void SetTileIcon(TileAttribute effectType, bool useDelay = true) {
	}
	
	/// <summary>
	/// The sequence is killed only when an icon exists.
	/// </summary>
	private void UnsetTileIcon( bool useDelay = true) {
		if (icon != null) {
			UtilFunc.Destroy(icon.gameObject);
			icon = null;
			
			HOTween.Kill(iconSequence);
			iconSequence = null;
		}
	}
	public void ClearTileIcon(bool useDelay = true) {
		UnsetTileIcon(useDelay);
	}
	
	/// <summary>
	/// Skips the work when the type matches the current one. While the tile is appointed, it
	/// refreshes the appoint mark and multiplies the color by the appoint tint, or uses that tint
	/// directly for AppointAttack.
	/// </summary>
	private void SetTileColor(TileAttribute colorType, bool withCharacter = false)
	{
		if (currentColorType == colorType) {
			return;
		}
		currentColorType = colorType;
		
		Color c = ResourceManager.GetTileColor(colorType);
        if (AppointAttack )
        {
            SetAppointTileMark();

            if (colorType != TileAttribute.None)
            {
                if (colorType == TileAttribute.AppointAttack)
                    c = ResourceManager.GetTileColor(TileAttribute.AppointAttack);
                else
                    c = c * ResourceManager.GetTileColor(TileAttribute.AppointAttack);
            }
        }


        // A tile whose own alpha is 0.5 or below keeps it; for example, with tileAlpha 0.3 every
        // tint gets alpha 0.3, and with 0.8 the resource alpha is kept.
        c.a = tileAlpha <= 0.5f ? tileAlpha : c.a;
                
		Color characterColor = (withCharacter) ? c : Global.InvalidColor;
		SetColor(c, characterColor);
	}

    /// <summary>
    /// Any owner that is not a Player counts as an opponent. The mark is force-removed first, so
    /// SetTileMark always rebuilds it even when the type is unchanged.
    /// </summary>
    private void SetAppointTileMark()
    {
        bool isExistPlayer = false;
        bool isExistOpponent = false;

        for (int i = 0; i < appointAttackOwnerList.Count; ++i)
        {
            if (appointAttackOwnerList[i] is Player)
            {
                isExistPlayer = true;
            }
            else
            {
                isExistOpponent = true;
            }
        }
        
        // 타일마크 업데이트
        UnsetTileMark(false, true);
        if (isExistPlayer && isExistOpponent)
        {
            SetTileMark(TileAttribute.AllAppointAttack);
        }
        else if (isExistPlayer)
        {
            SetTileMark(TileAttribute.AppointAttack);
        }
        else if (isExistOpponent)
        {
            SetTileMark(TileAttribute.OpponentAppointAttack);
        }
    }
	
	/// <summary>
	/// Pops one tint through SetColor; a top color equal to InvalidColor stops it.
	/// </summary>
	private void UnsetTileColor() {
		if (color == Global.InvalidColor) {
			return;
		}
		currentColorType = TileAttribute.None;
		SetColor(Global.InvalidColor, Global.InvalidColor);
	}
	
	/// <summary>
	/// Calls UnsetTileColor once per entry; because the base entry is never popped, the tile ends
	/// on its own color. For example, with [base, red, blue], the third call changes nothing.
	/// </summary>
	public void ClearTileColor() {
		int colorStackCount = (colorStack == null) ? 0 : colorStack.Count;
		for (int i = 0; i < colorStackCount; i++) {
			UnsetTileColor();
		}
	}
	
	
	/// <summary>
	/// The mark is parented at the top overlay depth and raised 3 units when a ground sprite
	/// exists.
	/// </summary>
	public void AttachGUITileMark(GameObject guiTileMark) {
		if (guiTileMark == null) {
			return;
		}
		
		guiTileMark.transform.parent = transform; //컴포넌트 자식으로 달아준다
		
		Vector3 localPos = new Vector3(0, (ground != null) ? GUITileMarkYOffsetOnGround : 0, -TopComponentDepth);
		guiTileMark.transform.localPosition = localPos;
	}
	

	private void AddTileComponent(GameObject tileComponent) {

	}
	
	public void UpdateTileDepth(int mapHeight, float floorOffset) {
		// Assigning depth to itself re-runs the setter, which re-places the components and
		// occupants.
		depth = depth;
		
		// Input Layer Update
		if (input != null) {
			// For example, a mapHeight of 5, an indexY of 2 and a floorOffset of 10 put the input
			// at z -20.
			input.transform.localPosition = new Vector3(0, 0, (mapHeight - indexY) * floorOffset - 50);
		}
	}
	
	public void ShowComponent(bool isShowInput ,bool isShowNoninput) {
		
		if (input != null) {
			input.SetActive(isShowInput);
		}
		
		if (tile != null) {
			tile.gameObject.SetActive(isShowNoninput);
		}
		
		if (ground != null) {
			ground.gameObject.SetActive(isShowNoninput);
		}
		
		foreach (Transform child in transform) {
            if (child.name.Contains(DecorationComponentNameHeader))
            {
				child.gameObject.SetActive(isShowNoninput);
			}
		}
	}
	
	/// <summary>
	/// Needs an input child with a MeshFilter; it supplies a diamond plane when the mesh is missing
	/// and gives the collider that same mesh.
	/// </summary>
	public void RepairComponent() {
		
		MeshFilter meshRepairer = input.GetComponent<MeshFilter>();
		if (meshRepairer.sharedMesh == null) {
			meshRepairer.sharedMesh = ResourceUtil.CreateDiamondPlane();
		}
		
		MeshCollider inputCollider = input.GetComponent<MeshCollider>();
		if (inputCollider != null) {
			inputCollider.sharedMesh = meshRepairer.sharedMesh;
		}
	}
	
	
	/// <summary>
	/// Copies the flags and string properties element by element, so the two tiles do not share
	/// arrays, along with the skill id and tag; the moving type and occupation flag are not copied,
	/// and a source without GameMapTile changes nothing.
	/// </summary>
	public void CopyBeforeTileData( Transform tileobj ){
		GameMapTile srctile = tileobj.GetComponent<GameMapTile>();
		if( srctile != null){

			if( srctile.generalProps != null ) {
				_generalProps = new bool[ srctile.generalProps.Length ];
				for( int i=0;i< _generalProps.Length ;i++)
					_generalProps[i] = srctile.generalProps[i];
			}
			
			if( srctile.stringProps != null ){
				_stringProps = new string[srctile.stringProps.Length];
				for( int i=0;i< _stringProps.Length ;i++)
					_stringProps[i] = srctile.stringProps[i];
			}
			
			_skillProperty = srctile.skillProperty;
			_gameTag = srctile.gameTag;
		}
		else {
			
		}
	}
	
	/// <summary>
	/// Takes only the depth, which runs the depth setter, and the grid indices from the target; the
	/// target itself is not changed.
	/// </summary>
	public void SwapTileInfo(Transform tileObj)
    {
		GameMapTile targetTile = tileObj.GetComponent<GameMapTile>();
		if (targetTile == null) {
			return;
		}
		
		depth = targetTile.depth;
		
		
		indexX = targetTile.indexX;
		indexY = targetTile.indexY;
		indexZ = targetTile.indexZ;
		

	}
	
	/// <summary>
	/// Plays a move smoke effect on the character, then drops the tile 20 units and bounces it back
	/// over twice the per-tile move time; running tweens are not killed first.
	/// </summary>
	public void PlayCharacterMoving(Character character) {
		if (character == null) {
			return;
		}
        if (character.DropOut == true) return;

		EffectId effect = EffectId.MoveSmoke;
		
		EffectManager.PlayEffect(effect, character.gameObject, true, true);

		Vector3 destination = transform.localPosition;
		
		transform.localPosition = destination + new Vector3 (0, -20, 0);
		HOTween.To(transform, GameRule.instance.movingTimePerTile * 2.0f, new TweenParms()
			.Prop("localPosition", destination)
			.Ease(EaseType.EaseOutBounce)
			);
	}
	
	#region MovingType 어둑스의 지면 특성 변경
    /// <summary>
    /// Snapshot taken by AddRestoreInfo when a terrain change begins; TypeChangeEffectLifeSpan is
    /// -1 while no change has been applied.
    /// </summary>
    public MovingType orgMovingType; //원래 타일종류이름
    public string orgTileName; //원래 타일종류이름
    public Character typeChangeEffectOwner;	// 지면변화의 소유자
    public int TypeChangeEffectLifeSpan = -1;	// 지면 유지 턴.
    public int LastEffectProcessTurn = -1;	// 마지막 처리 턴.

    public int GetTypeChangeEffectLifeSpan()
    {
        return TypeChangeEffectLifeSpan;
    }
    public int GetLastEffectProcessTurn()
    {
        return LastEffectProcessTurn;
    }


    /// <summary>
    /// AddRestoreInfo runs before the swap so that the snapshot holds the pre-change terrain.
    /// ChangeTileProperty then sets movingType again from TileName, so the final type is the one
    /// derived from that name.
    /// </summary>
    public void ChangeTileMovingType(MovingType TargetType, string TileName, int RemainingTurn, Character caster)
    {
        AddRestoreInfo(RemainingTurn, caster);
        this.movingType = TargetType;
        this.ClearTileColor();
        this.ChangeTileProperty(TileName, true);
    }

    /// <summary>
    /// A snapshot is taken only when no change is counting down, so stacked changes keep the first
    /// original; the lifespan is overwritten, not added to.
    /// </summary>
    public void AddRestoreInfo(int TurnNo, Character character)
    {
        if (this.TypeChangeEffectLifeSpan <= 0)
        {
            this.orgTileName = this.reftilename;
            this.orgMovingType = this.movingType;
            this.typeChangeEffectOwner = character;
        }
        this.TypeChangeEffectLifeSpan = TurnNo;
    }

    /// <summary>
    /// 검사 시점인가 ( 지형변경효과를 준 당사자 턴인가? )
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public bool IsCheckTiming(Character character)
    {
        // Only the character that owns the change triggers checks, and only while its lifespan is
        // zero or more.
        if (character != this.typeChangeEffectOwner) return false;
        return this.TypeChangeEffectLifeSpan >= 0;
    }

    public bool IsOwnedBy(Character character)
    {
        return this.typeChangeEffectOwner == character;
    }

    /// <summary>
    /// Hands the change to another owner and extends its lifespan by AdditionalTurn.
    /// </summary>
    public void RelayChangeEffectTo(Character effectOwner, int AdditionalTurn = 0)
    {
        this.typeChangeEffectOwner = effectOwner;
        this.TypeChangeEffectLifeSpan += AdditionalTurn;
    }

    /// <summary>
    /// 지면변화 효과 시스템 턴.
    /// </summary>
    /// <returns></returns>
    public bool SystemTurn()
    {
        // Runs at most once per turn number. It decrements the lifespan and reverts the tile when
        // the count reaches zero; for example, a lifespan of 2 reverts on the second distinct turn
        // and returns true.
        if (GameStage.instance.currentTurnNo == LastEffectProcessTurn) return false;
        LastEffectProcessTurn = GameStage.instance.currentTurnNo;

        if (this.TypeChangeEffectLifeSpan >= 0)
        {
            this.TypeChangeEffectLifeSpan--;
            if (this.TypeChangeEffectLifeSpan <= 0)
            {
                this.RevertTileChange();
                return true;
            }
        }

        return false;
    }

    // 변경된 지면상태를 되돌린다.
    public void RevertTileChange()
    {
        this.movingType = this.orgMovingType; //지면 속성 오리지널로 ( 이거 먼저 바꿔야 바로 밑에서 되돌림에 의해 지면 속성에 따른 컬러링등이 처리된다. );
        this.typeChangeEffectOwner = null; //지면 변경 효과의 오너 지움
        this.RestoreSwichTile(this.orgTileName, true); //이동가능여부는 그냥 가능으로 한다.
    }


    #endregion

    /// <summary>
    /// After the swap, the map's path grid entry is restored with a value chosen by the first flag
    /// that is set: movable, then map-object movable, then player not moveable.
    /// </summary>
    public void RestoreSwichTile(string tilename, bool isEnableMove)
    {
        this.ChangeTileProperty(tilename, isEnableMove);
        
        if (this.IsPropsMoving)
        {
            GameStage.currentMap.RestorePathGridTile(this, 1);
        }
        else if (this.IsPropsMapObjMoving)
        {
            GameStage.currentMap.RestorePathGridTile(this, 255);
        }
        else if (this.IsPropPlayerNotMoveable)
        {
            GameStage.currentMap.RestorePathGridTile(this, 254);
        }


    }

    /// <summary>
    /// gameObjectDecorationList creates the list on first use; RemoveAt throws for an index outside
    /// the list.
    /// </summary>
    public void AddGameObjectDecoration(GameObjectDecoration gameObjectDecoration)
    {
        gameObjectDecorationList.Add(gameObjectDecoration);
    }

    public void RemoveGameObjectDecoration(int index)
    {
        gameObjectDecorationList.RemoveAt(index);
    }

    /// <summary>
    /// Reads an Int32 count, then for each entry nine floats (position, scale and Euler angles,
    /// each as x, y, z) and a length-prefixed prefab name string; the entries are appended to the
    /// existing list without clearing it.
    /// </summary>
    public void LoadDataGameObjectDecoration(ref System.IO.BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            GameObjectDecoration gameObjectDecoration = new GameObjectDecoration();
            
            gameObjectDecoration.localPosition.x = br.ReadSingle();
            gameObjectDecoration.localPosition.y = br.ReadSingle();
            gameObjectDecoration.localPosition.z = br.ReadSingle();

            gameObjectDecoration.localScale.x = br.ReadSingle();
            gameObjectDecoration.localScale.y = br.ReadSingle();
            gameObjectDecoration.localScale.z = br.ReadSingle();

            gameObjectDecoration.localEulerAngles.x = br.ReadSingle();
            gameObjectDecoration.localEulerAngles.y = br.ReadSingle();
            gameObjectDecoration.localEulerAngles.z = br.ReadSingle();

            gameObjectDecoration.prefabName = br.ReadString();

            AddGameObjectDecoration(gameObjectDecoration);
        }
    }
    
}
