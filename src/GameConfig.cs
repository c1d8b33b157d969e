/*
 * Keeps client settings and per-user UI choices in one shared object, reached through the static
 * instance. Many properties cache a value in a field that starts at a "not read yet" marker (-1, a
 * None enum member or uint.MaxValue). The first get loads the value from an ES2 save path built by
 * UtilFunc.VALRITOSaveFilePath, and setters skip unchanged values before writing back. Some
 * setters also push the change outward: to Time.timeScale, the sound manager, screen sleep, player
 * auto play or event broadcasts. Callers must keep a few orders: run LoadUserConfig before reading
 * the open-direct IDs, and pair StopTimeScale with RestoreTimeScale.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class GameConfig
{
    /// <summary>
    /// Upper bound on the favorite-character list; AddFavoriteCharacter refuses to add once the
    /// list holds this many.
    /// </summary>
    const int FavoriteCharacterMax = 15;

    private bool _isGuestMode = false;
    private bool _isFirstCheckLoginTime = true;
	/// <summary>
	/// Holds whatever error code is assigned through AddictionNoticeError; nothing in this class
	/// reads or sets it otherwise.
	/// </summary>
	private ErrorCodes _addictionNoticeError = ErrorCodes.None;

    private bool _isTryAutoLogin = true;

    private LogOutType _logOutType = LogOutType.None;

    /// <summary>
    /// Last scale applied to Time.timeScale through the timeScale setter, kept within 0 to 3.
    /// </summary>
    private float _timeScale = 1.0f;
    /// <summary>
    /// While true, the timeScale setter stores incoming values in restoreTimeScale instead of
    /// applying them.
    /// </summary>
    private bool _isTimeStop = false;

    public float _dungeonTimeScale_ref = -1.0f;
    /// <summary>
    /// Dungeon speed cache; -1 means it has not been read from the save yet, and
    /// InitDungeonTimeScle returns it to -1 to force a reload.
    /// </summary>
    private float _dungeonTimeScale = -1.0f;
    /// <summary>
    /// Scale that RestoreTimeScale reapplies; StopTimeScale fills it, and the timeScale setter
    /// overwrites it while time is stopped.
    /// </summary>
    private float restoreTimeScale = 1.0f;

    private bool _isUsedAuto = false;
    public bool isAutoPlay_ref = false;
    /// <summary>
    /// Tri-state cache for the saved auto lord skill flag: -1 not loaded, otherwise 0 or 1 as
    /// written by the setter.
    /// </summary>
    public int _isSavedAutoLordSkill = -1;

	public int _doesGameDirectionShow = -1;
    public int _clearDirectRegionID = -1;
    public int _isShowedFiveStar = -1;

    private int _openDirectDungeonID = -1;
    private int _openDirectWorldRegionID = -1;

    private CreaturePortraitMode modelView = CreaturePortraitMode.None;

    private long favoriteCharacterInvenId = -1;
    /// <summary>
    /// Favorite creature instance ids, built lazily by InitFavoriteCharacterList and kept sorted by
    /// combat power after each add or remove.
    /// </summary>
    private List<long> favoriteCharacterList = null;

    private int _isGoddugiManse = 0;

    private int _inverseOrder = 0;
    private InventoryCreatureSortType _creatureSortType = InventoryCreatureSortType.None;
    private InventoryCreatureSortType _ArcadecreatureSortType = InventoryCreatureSortType.None;
    private int _smallInventorySortIndex = -1;
    private int _mercenaryInventorySortIndex = -1;
	private int _guildRaidSetMercenaryInventorySortIndex = -1;
	private int _selectCreatureInventorySortIndex = -1;
	private int _equipmentExchangeInventorySortIndex = -1;

	private InventoryEquipSortType _equipSortType = InventoryEquipSortType.None;

	private InventoryRuneSortType _runeSortType = InventoryRuneSortType.None;

	private SelectEquipmentFilterType _equipFilterType = SelectEquipmentFilterType.None;

	private int _equipNormalDictionarySortIndex = -1;
	private int _equipSetDictionarySortIndex = -1;
	private int _equipPlatinumDictionarySortIndex = -1;

    private InventoryMonsterSortType _monsterSortType = InventoryMonsterSortType.None;

	private FriendSortType _friendSortType = FriendSortType.None;

    private int _subScenarioReadInde = -1;

    private bool _detailStatViewPercent = false;

	private GuildSortType _guildSortType = GuildSortType.None;

    /// <summary>
    /// Starts as Chinese_CN; it changes only through the language setter and is never loaded from a
    /// save in this class.
    /// </summary>
    private VALRITOLanguage _language = VALRITOLanguage.Chinese_CN;
    public VALRITOCountry _country = VALRITOCountry.China;
    public int _serverNode = -1;
    /// <summary>
    /// Server node waiting to be applied by SetServerNodeWithReserved, which resets it to None once
    /// used.
    /// </summary>
    private VALRITOServerNode _reservedServerNode = VALRITOServerNode.None;
    public bool isChangingServerNode = false;

    private int _chattingChannel = -1;
	private bool _chattingWithGuild = true;
    private bool _chattingGuildAlarm = false;
    public int _isShowPromotion = -1;
    private int _ageLimitAgreement = -1;
	private int _policyTermsAgreement = -1;
	
    private int _autoSelectExpeditionMercenary = -1;
    private int _autoSelectMercenary = -1;

    private int _lastPlayedDungeonID = -1;
    
    private int _mainLobbyMode = -1;

    public bool isFirstShowHitFaceImage = true;

    public int _isCompleteFirstPatch = -1;

    public bool guildRaidRewardReceiveButton = false;

    // Whether the server has coupon entry open, as its answer says.
    public bool isOpenCoupon = false;

    /// <summary>
    /// Filled once in the constructor from the local option file and exposed read-only through
    /// nativePlatformOption.
    /// </summary>
    private NativePlatformOption _nativePlatformOption = null;

    private int _optionSoundBGM = -1;
    private int _optionSoundEffect = -1;
    private int _optionSoundSpeak = -1;
    private int _optionShake = -1;
    private int _optionSleep = -1;
    private int _optionScene = -1;
    private int _optionGraphicQuality = -1;
    private int _optionGraphicFrame = -1;
    private int _optionDungeonUI = -1;
    public int _isShowAwakeningSkill = -1;

    /// <summary>
    /// Per-filter cache of saved filter values, created by InitInventoryFilterDic with -1 in every
    /// slot to mean "not loaded".
    /// </summary>
    private Dictionary<InventoryFilterSaveType, int> sortOptionFilterDic = null;

    /// <summary>
    /// Two reward types for dungeon entry events, built on first get from two separate save keys.
    /// </summary>
    private List<RewardType> _dungeonEnterEventRewardTypeList = null;

    private int _isEnteredToy = -1;

    public EnterToyStatus statusForEnterToy = EnterToyStatus.None;
    private bool _isShowTitleAtFirstTime = true;
    private bool _isShowLobbyAtFirstTime = true;
	private bool _isConnectAccoutnAtTitle = false;
	private bool _isInspectServer = false;

    /// <summary>
    /// uint.MaxValue is the "not loaded" marker here, since an unsigned field cannot hold -1.
    /// </summary>
    private uint _gameRunCount = (uint.MaxValue);
    
    public bool gcCollect = true;
    public bool objectCaching = true;
    public bool assetBundleCaching = true;
    public bool unloadAsset = true;


    private int _isPatchLogUser = -1;

    public int _giftDay = -1;

    /// <summary>
    /// The constructor is private, so the static _instance below is the only object; building it
    /// reads the native platform option file once through LocalData.LoadOption.
    /// </summary>
    GameConfig()
    {
        _nativePlatformOption = LocalData.LoadOption<NativePlatformOption>( GameDefs.nativePlatformOptionFilePath );
    }

    /// <summary>
    /// Created eagerly when the type is first touched, so the option-file load in the constructor
    /// runs at that moment.
    /// </summary>
    private static readonly GameConfig _instance = new GameConfig();

    public bool isGuestMode
    {
        get
        {
            return _isGuestMode;
        }
        set
        {
            _isGuestMode = value;
        }
    }

    public bool isFirstCheckLoginTime
    {
        get
        {
            return _isFirstCheckLoginTime;
        }
        set
        {
            _isFirstCheckLoginTime = value;
        }
	}

	public ErrorCodes AddictionNoticeError
	{
		get
		{
			return _addictionNoticeError;
		}
		set
		{
			_addictionNoticeError = value;
		}
	}
	
	public bool isTryAutoLogin
    {
        get
        {
            return _isTryAutoLogin;
        }
        set
        {
            _isTryAutoLogin = value;
        }
    }

    public LogOutType logOutType
    {
        get
        {
            return _logOutType;
        }
        set
        {
            _logOutType = value;
        }
    }

    /// <summary>
    /// The getter returns the cached scale, not Time.timeScale, so changes made to Time.timeScale
    /// elsewhere are not seen here.
    /// </summary>
    public float timeScale
    {
        get
        {
            return _timeScale;
        }
        set
        {
            // While time is stopped, a new value is only remembered, so RestoreTimeScale later
            // applies the most recent request instead of the value held at stop time.
            if(isTimeStop == true)
            {
                restoreTimeScale = value;
                return;
            }
            // Bounds are 0 and 3, passed to UtilFunc.MinMax; the clamped value is cached and then
            // written to Unity's global Time.timeScale.
            _timeScale = UtilFunc.MinMax(0.0f, value, 3.0f);
            Time.timeScale = _timeScale;
        }
    }

    public bool isTimeStop
    {
        get
        {
            return _isTimeStop;
        }
        set
        {
            _isTimeStop = value;
        }
    }

    public float dungeonTimeScale_ref
    {
        get
        {
            return _dungeonTimeScale_ref;
        }
        set
        {
            _dungeonTimeScale_ref = value;
        }
    }

    /// <summary>
    /// Fixed ceiling of 2 that the dungeonTimeScale setter compares against.
    /// </summary>
    public float dungeonTimeMaxScale
    {
        get {
            float maxScale = 2.0f;
            return maxScale;
        }
    }

    public float dungeonTimeScale
    {
        get {
            // Loads on first use: no save file gives 1, and any stored value below 0.99 is raised
            // to 1, so a saved 0 or 0.5 reads back as 1.
            if (Global.IsInvalidValue(_dungeonTimeScale))
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                _dungeonTimeScale = ES2.Exists(savePath) ? ES2.Load<float>(savePath) : 1;

                if (_dungeonTimeScale < 0.99f)
                    _dungeonTimeScale = 1;
            }
            
            return _dungeonTimeScale;
        }
        set {
            float maxDungeonTimeScale = dungeonTimeMaxScale;
            // Values above the ceiling wrap to 1 instead of clamping; with the max of 2, setting
            // 2.5 stores 1, setting 1.5 stores 1.5, and setting -1 is clamped up to 0.
            if (value > maxDungeonTimeScale) {
                _dungeonTimeScale = 1;
            }
            else {
                _dungeonTimeScale = UtilFunc.MinMax(0.0f, value, maxDungeonTimeScale);
            }


            // Only in the dungeon scene does the new speed reach timeScale, and through its
            // setter, so a stopped clock still defers it to restoreTimeScale.
            if (GameApp.instance.gameSceneType == GameSceneType.Dungeon) {
                timeScale = _dungeonTimeScale;
            }
        }
    }

    

    public bool isUsedAuto
    {
        get {
            return _isUsedAuto;
        }
        set {
            _isUsedAuto = value;
        }
    }

    /// <summary>
    /// The private setter leaves InitAutoPlay, SetAutoPlay and LoadAutoPlay as the only writers, so
    /// changes made through SetAutoPlay also reach the UI and players.
    /// </summary>
    public bool isAutoPlay
    {
        get;
        private set;
    }

    public bool isSavedAutoLordSkill
    {
        get {
            // First read loads the saved int; with no save file the flag is 0 (off).
            if (Global.IsInvalidValue(_isSavedAutoLordSkill)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "autoLordSkill");
                _isSavedAutoLordSkill = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _isSavedAutoLordSkill == 1;
        }

        set {
            int apply = value ? 1 : 0;
            // Skips the write when nothing changes; a first set before any get compares against
            // -1, so it always saves.
            if (_isSavedAutoLordSkill == apply)
                return;
            
            _isSavedAutoLordSkill = apply;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "autoLordSkill");
            ES2.Save(_isSavedAutoLordSkill, savePath);
        }
    }

    public bool isAutoLordSkill
    {
        get;
        set;
    }

    public bool isAutoLordSkill_ref
    {
        get;
        set;
    }

    public void SetCountryCode(int countryCode)
    {
        // Casts the raw code to VALRITOCountry and hands it to the country setter.
        country = (VALRITOCountry)countryCode;
    }

    public void SetServerNode(int countryCode, bool isForce)
    {
        // Maps the country code to a node with Global.GetNodeFromCountry, then uses the overload
        // below.
        SetServerNode(Global.GetNodeFromCountry((VALRITOCountry)countryCode), isForce);
    }

    public void SetServerNode(VALRITOServerNode newServerNode, bool isForce)
    {
        // Without isForce, an existing choice is kept; the node is only filled when none is set,
        // so the first assignment wins.
        if(serverNode == VALRITOServerNode.None || isForce == true) {
            this.serverNode = newServerNode;
        }
    }

    public void SetServerNodeWithDefault()
    {
        // Falls back to the Global node, but only when no node has been chosen yet.
        SetServerNode( VALRITOServerNode.Global, false );
    }

    /// <summary>
    /// Applies the reserved node, points NetworkDefine.urlGameServer at that node's address, and
    /// clears the reservation. Call it only after reservedServerNode is set, otherwise it forces
    /// serverNode to None.
    /// </summary>
    public void SetServerNodeWithReserved(bool isChanging = true)
    {
        SetServerNode(reservedServerNode, true);
        NetworkDefine.urlGameServer = NetworkDefine.GetServerAddress( serverNode );
        reservedServerNode = VALRITOServerNode.None;

        if (isChanging == true) {
            isChangingServerNode = true;
        }
    }

    public void SaveGameSpeed() {
        try {
            // If the speed was never read, it is first loaded (default 1) so the save gets a real
            // value instead of the -1 marker.
            if (Global.IsInvalidValue(_dungeonTimeScale)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                _dungeonTimeScale = ES2.Exists(savePath) ? ES2.Load<float>(savePath) : 1;

                savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                ES2.Save(_dungeonTimeScale, savePath);
            }
            else {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "dungeonTimeScale");
                ES2.Save(_dungeonTimeScale, savePath);
            }
        }
        catch (Exception) {

        }
    }

    public void InitDungeonTimeScle()
    {
        // Puts back the "not loaded" marker so the next dungeonTimeScale get reloads from the save
        // and re-applies the 0.99 floor.
        _dungeonTimeScale = -1.0f;
    }

    public void InitAutoPlay()
    {
        isAutoPlay = false;
    }

    public void ToggleAutoPlay()
    {
        // Goes through SetAutoPlay so the toggle also updates the buttons and every active player.
        SetAutoPlay(!isAutoPlay);
    }

    public void SetAutoPlay(bool value)
    {
        isAutoPlay = value;

        // The menu window may not be open, so its button is only refreshed when GetWindow finds
        // it.
        MenuButtonGUI window = GUIManager.instance.GetWindow( WindowType.MenuButtonGUI ) as MenuButtonGUI;

        if(window != null)
        {
            window.SetAutoButtonState( isAutoPlay );
        }

        // The action button window is used without a null test, so this call expects that window
        // to exist while auto play is set.
        ActionButtonGUI actionWindow = GUIManager.instance.GetWindow( WindowType.ActionButtonGUI ) as ActionButtonGUI;
        actionWindow.UpdateSkillAuto();

        // Pushes the new state to each player in the player camp, skipping entries that are not
        // Player and players marked DropOut.
        for( int i = 0 ; i < GameStage.instance.playerCamp.Count ; i++ )
        {
            Player player = GameStage.instance.playerCamp[i] as Player;
            if(player != null && player.DropOut == false) {
                player.SetAutoPlay( isAutoPlay );
            }
        }
    }

    public void LoadAutoPlay( bool isClear )
    {
        bool apply = false;
        // Only a cleared run restores the saved choice (default false); any other call starts auto
        // play off.
        if(isClear) {
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isAutoPlay");
            apply = ES2.Exists( savePath ) ? ES2.Load<bool>( savePath ) : false;
        }

        isAutoPlay = apply;
    }

    public void SaveAutoPlay()
    {
        // Nothing is saved while the current region is 256, so the earlier saved choice stays in
        // place for that region.
        if( DungeonManager.instance.IsEqaulCurRegionID( 256 ) == true) {
            return;
        }

        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isAutoPlay");
        ES2.Save( isAutoPlay, savePath );
    }

	public bool doesGameDirectionShow
	{
		get {
			// No save is read here: an unset value defaults to DirectionState.On.
			if (Global.IsInvalidValue(_doesGameDirectionShow)) {
				_doesGameDirectionShow = (int)DirectionState.On;
			}

			// Anything but DirectionState.Off counts as showing, including values other than On.
			return _doesGameDirectionShow == (int)DirectionState.Off ? false : true;
		}

		set {
			int apply = 0;
			if (value) {
				apply = (int)DirectionState.On;
			}
			else {
				apply = (int)DirectionState.Off;
			}

			// The setter only converts the bool to On or Off and updates the cache when it
			// changes.
			if (_doesGameDirectionShow == apply)
				return;
            
			_doesGameDirectionShow = apply;

			string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "doesGameDirectionShow");
		}
	}

    public int clearDirectRegeionID
    {
        get {
            // Loads the stored region from user data, with -1 when there is no save file.
            if (Global.IsInvalidValue(_clearDirectRegionID)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "clearDirectRegionID");
                _clearDirectRegionID = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            // A loaded region is re-checked on every get, and a region that no longer passes its
            // check is reset through the setter, which also saves the -1.
            if(Global.IsValidValue(_clearDirectRegionID)) {
                // Region 1280 stays only while DimensionBreakManager reports everything cleared.
                if(_clearDirectRegionID == 1280) {
                    if(DimensionBreakManager.instance.IsAllClear() == false) {
                        clearDirectRegeionID = -1;
                    }
                }
                else if (_clearDirectRegionID == 1176) {
                    
                }
                else {
                    // Every other region stays only if its Main mission is cleared in
                    // DungeonManager.
                    if(DungeonManager.instance.IsClearRegion( _clearDirectRegionID, DungeonMissionType.Main ) == false ) {
                        clearDirectRegeionID = -1;
                    }
                }
            }
            

            return _clearDirectRegionID;
        }

        set {
            if (_clearDirectRegionID == value)
                return;
            
            _clearDirectRegionID = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "clearDirectRegionID");
            ES2.Save(_clearDirectRegionID, savePath);
        }
    }

    public bool isShowedFiveStar
    {
        get {
            // First read loads the stored flag, and a missing save counts as 0 (not shown).
            if (Global.IsInvalidValue(_isShowedFiveStar)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowedFiveStar");
                _isShowedFiveStar = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _isShowedFiveStar==0?false:true;
        }

        set {
            int apply = value ? 1 : 0;
            if (_isShowedFiveStar == apply)
                return;
            
            _isShowedFiveStar = apply;
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowedFiveStar");
            ES2.Save(_isShowedFiveStar, savePath);
        }
    }

    /// <summary>
    /// The getter never loads from the save; LoadUserConfig fills the field, so reading before that
    /// returns -1.
    /// </summary>
    public int openDirectDungeonID
    {
        get {
            return _openDirectDungeonID;
        }

        set {
            if (_openDirectDungeonID == value)
                return;
            
            _openDirectDungeonID = value;
            
            // Saved under "openDirectionID", the key LoadUserConfig reads back.
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "openDirectionID");
            ES2.Save(_openDirectDungeonID, savePath);
        }
    }

    /// <summary>
    /// Like openDirectDungeonID, this is filled by LoadUserConfig and saved only when the value
    /// changes.
    /// </summary>
    public int openDirectWorldRegionID
    {
        get {
            return _openDirectWorldRegionID;
        }

        set {
            if (_openDirectWorldRegionID == value)
                return;
            
            _openDirectWorldRegionID = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "openDirectWorldRegionID");
            ES2.Save(_openDirectWorldRegionID, savePath);
        }
    }

    public CreaturePortraitMode ModelView {
        get {
            // None is the "not loaded" marker; with no save the value becomes the enum member with
            // value 0.
            if (modelView == CreaturePortraitMode.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showIllust");
                modelView = ES2.Exists(savePath) ? (CreaturePortraitMode)ES2.Load<int>(savePath) : 0;
            }

            return modelView;
        }

        set
        {
            if (modelView == value)
                return;

            modelView = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showIllust");
            ES2.Save((int)modelView, savePath);
        }
    }


    /// <summary>
    /// Returns a copy, so callers cannot change the list; an empty list is rebuilt from the save on
    /// each call, which also applies the default-creature fallback.
    /// </summary>
    public long[] GetFavoriteCharacters() {
        if (favoriteCharacterList == null || favoriteCharacterList.Count == 0) {
            InitFavoriteCharacterList();
        }

        return favoriteCharacterList.ToArray();
    }

    /// <summary>
    /// Reuses the existing list when there is one, so it is emptied before reloading instead of
    /// being replaced.
    /// </summary>
    public void InitFavoriteCharacterList() {
        if (favoriteCharacterList != null)
            favoriteCharacterList.Clear();
        else
            favoriteCharacterList = new List<long>();

        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "favoriteCharacterInvenIdList");
        
        // A missing save and an empty saved string both leave the list empty here.
        string data = ES2.Exists(savePath) ? ES2.Load<string>(savePath) : string.Empty;
        
        if (data == string.Empty) {
            
        }
        else {
            // The JSON is a list of instance ids. A null result adds nothing, and ids with no
            // creature in InventoryCreatureManager are dropped, so creatures no longer owned fall
            // out.
            List<long> load = UtilFunc.JsonDeserialize<List<long>>(data);

            if (load != null) {
                foreach (long instanceId in load) {
                    InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceId);
                    if (creature == null)
                        continue;

                    favoriteCharacterList.Add(instanceId);
                }
            }
        }

        // If nothing valid was loaded, the owned creature returned by
        // GetItemAsSameCreature(1245201) becomes the only favorite; if none is found, the list
        // stays empty.
        if (favoriteCharacterList.Count == 0) {
            InventoryCreatureData findData = InventoryCreatureManager.instance.GetItemAsSameCreature(1245201);
            if (findData != null) {
                favoriteCharacterList.Add(findData.instanceId);
            }
        }
    }

    /// <summary>
    /// Builds the list first if needed, then checks membership by instance id.
    /// </summary>
    public bool IsFavoriteCharacter( long instanceId ) {
        if (favoriteCharacterList == null || favoriteCharacterList.Count == 0) {
            InitFavoriteCharacterList();
        }

        if (favoriteCharacterList == null)
            return false;

        int index = favoriteCharacterList.IndexOf( instanceId );
        return 0 <= index;
    }

    /// <summary>
    /// Returns true only when the id was present and removed. The last remaining entry is never
    /// removed, so the list keeps at least one favorite once it has one.
    /// </summary>
    public bool RemoveFavoriteCharacter(long instanceId) {
        if (favoriteCharacterList == null || favoriteCharacterList.Count == 0) {
            InitFavoriteCharacterList();
        }

        if (favoriteCharacterList == null)
            return false;

        if (favoriteCharacterList.Count == 1)
			return false;

		// After a removal, the order is re-sorted and the whole list is saved.
		if (favoriteCharacterList.Remove(instanceId)) {
			SortFavoriteCharacterListByCombatPower();
			SaveFavoriteCharacterList();
			return true;
		}
		return false;
    }

    /// <summary>
    /// Returns false for ids already in the list and when the list is full; for example, with 15
    /// entries a 16th is refused.
    /// </summary>
    public bool AddFavoriteCharacter(long instanceId) {
        if (favoriteCharacterList == null || favoriteCharacterList.Count == 0) {
            InitFavoriteCharacterList();
        }

        if( favoriteCharacterList == null )
            return false;

        if (0 <= favoriteCharacterList.IndexOf(instanceId))
			return false;

		if (favoriteCharacterList.Count < FavoriteCharacterMax) {
			// New ids are appended, then the sort moves them to their combat-power place before
			// the save.
			favoriteCharacterList.Add(instanceId);
			SortFavoriteCharacterListByCombatPower();
			SaveFavoriteCharacterList();
			return true;
		}
		return false;
    }

    /// <summary>
    /// Writes the whole list as a JSON string under the same key InitFavoriteCharacterList reads.
    /// </summary>
    void SaveFavoriteCharacterList() {
        string data = UtilFunc.JsonSerialize( favoriteCharacterList );

        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "favoriteCharacterInvenIdList");
        ES2.Save(data, savePath);
    }

    public void ResetFavoriteCharacterList() {
        //기본 캐릭터 이외에는 모두 삭제 시킨다!
        if (favoriteCharacterList == null) {
            favoriteCharacterList = new List<long>();
        }
        else {
            favoriteCharacterList.Clear();
        }

        // Saving the empty list first makes the reload below find no ids, so it falls back to the
        // single default creature, and the second save stores that result.
        SaveFavoriteCharacterList();

        InitFavoriteCharacterList();

        SaveFavoriteCharacterList();
    }

    void SortFavoriteCharacterListByCombatPower()
    {
        // Sorts from highest to lowest combat power, because the compare puts the second
        // creature's value first: powers 100 and 300 place the 300 creature ahead.
        favoriteCharacterList.Sort(delegate (long e1, long e2) {

            InventoryCreatureData data1 = InventoryCreatureManager.instance.GetItem(e1);
            InventoryCreatureData data2 = InventoryCreatureManager.instance.GetItem(e2);
            // An id without inventory data is logged and compared as equal, so it keeps no defined
            // position.
            if (data1 == null || data2 == null)
            {
                Debug.LogError("AddFavoriteCharacter - No creature data");
                return 0;
            }
            
            int c1v = GameRule.GetCombatPower(data1, true);
            int compareValue = GameRule.GetCombatPower(data2, true).CompareTo(c1v);

            return compareValue;
        });
    }

    public long FavoriteCharacterInvenId
    {
        get {
            // Only the exact -1 triggers a load. If the loaded value is still flagged invalid, the
            // owned creature from GetItemAsSameCreature(1245201) is used, and that fallback is not
            // saved.
            if (favoriteCharacterInvenId == -1) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "favoriteCharacterInvenId");
                favoriteCharacterInvenId = ES2.Exists(savePath) ? ES2.Load<long>(savePath) : -1;

                if (Global.IsInvalidValue(favoriteCharacterInvenId)) {
                    InventoryCreatureData creature = InventoryCreatureManager.instance.GetItemAsSameCreature(1245201);
                    if (creature != null) {
                        favoriteCharacterInvenId = creature.instanceId;
                    }
                }
            }

            return favoriteCharacterInvenId;
        }

        set {
            if (favoriteCharacterInvenId == value)
                return;
            
            favoriteCharacterInvenId = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "favoriteCharacterInvenId");
            ES2.Save(favoriteCharacterInvenId, savePath);
        }
    }

    public int isGoddugiManse
    {
        get
        {
            return _isGoddugiManse;
        }

        set
        {
            _isGoddugiManse = value;
        }
    }

    public InventoryCreatureSortType creatureSortType
    {
        get {
            // None means "not loaded"; with no save file the sort type becomes the enum member
            // with value 0.
            if (_creatureSortType == InventoryCreatureSortType.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureSortType");
                _creatureSortType = ES2.Exists(savePath) ? (InventoryCreatureSortType)ES2.Load<int>(savePath) : 0;
            }

            return _creatureSortType;
        }

        set
        {
            if (_creatureSortType == value)
                return;
            
            _creatureSortType = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "creatureSortType");
            ES2.Save((int)_creatureSortType, savePath);
        }
    }

    public int inverseOrder
    {
        get {
            // Here 0 is the "not loaded" marker and 1 the default, so a stored 0 is read from the
            // save again on each get.
            if (_inverseOrder == 0) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "inverseOrder");
                _inverseOrder = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _inverseOrder;
        }
    }

    /// <summary>
    /// Write path for inverseOrder; it saves only when the value changes.
    /// </summary>
    public void SetInverseOrder(int value)
    {
        if (_inverseOrder == value)
            return;

        _inverseOrder = value;

        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "inverseOrder");
        ES2.Save(_inverseOrder, savePath);
    }

    public InventoryCreatureSortType ArcadecreatureSortType
    {
        get {
            if (_ArcadecreatureSortType == InventoryCreatureSortType.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "ArcadeCreatureSortType");
                // Unlike the other sort types, a missing save defaults to MainMonsterMenu here.
                _ArcadecreatureSortType = ES2.Exists(savePath) ? (InventoryCreatureSortType)ES2.Load<int>(savePath) : InventoryCreatureSortType.MainMonsterMenu;
            }

            return _ArcadecreatureSortType;
        }

        set
        {
            if (_ArcadecreatureSortType == value)
                return;
            
            _ArcadecreatureSortType = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "ArcadeCreatureSortType");
            ES2.Save((int)_ArcadecreatureSortType, savePath);
        }
    }

    public int smallInventorySortIndex
    {
        get {
            // The sort index properties below all share one pattern: a -1 cache, a lazy load with
            // 0 as the default, and a save only on change.
            if (Global.IsInvalidValue(_smallInventorySortIndex)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "smallInventorySortIndex");
                _smallInventorySortIndex = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _smallInventorySortIndex;
        }

        set
        {
            if (_smallInventorySortIndex == value)
                return;
            
            _smallInventorySortIndex = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "smallInventorySortIndex");
            ES2.Save(_smallInventorySortIndex, savePath);
        }
    }

    public int mercenaryInventorySortIndex
    {
        get {
            if (Global.IsInvalidValue(_mercenaryInventorySortIndex)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mercenaryInventorySortIndex");
                _mercenaryInventorySortIndex = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _mercenaryInventorySortIndex;
        }

        set
        {
            if (_mercenaryInventorySortIndex == value)
                return;
            
            _mercenaryInventorySortIndex = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mercenaryInventorySortIndex");
            ES2.Save(_mercenaryInventorySortIndex, savePath);
        }
    }

	/// <summary>
	/// Stored under its own key, so this screen's sort index is kept apart from the other mercenary
	/// and creature inventories.
	/// </summary>
	public int guildRaidSetMercenaryInventorySortIndex {
		get
		{
			if (Global.IsInvalidValue( _guildRaidSetMercenaryInventorySortIndex ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "guildRaidSetMercenaryInventorySortIndex" );
				_guildRaidSetMercenaryInventorySortIndex = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : 0;
			}

			return _guildRaidSetMercenaryInventorySortIndex;
		}

		set
		{
			if (_guildRaidSetMercenaryInventorySortIndex == value)
				return;

			_guildRaidSetMercenaryInventorySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "guildRaidSetMercenaryInventorySortIndex" );
			ES2.Save( _guildRaidSetMercenaryInventorySortIndex , savePath );
		}
	}
	
	/// <summary>
	/// The creature-select screen's sort index, loaded and saved under its own key.
	/// </summary>
	public int selectCreatureInventorySortIndex {
		get {
			if (Global.IsInvalidValue(_selectCreatureInventorySortIndex)) {
				string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "selectCreatureInventorySortIndex");
				_selectCreatureInventorySortIndex = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
			}

			return _selectCreatureInventorySortIndex;
		}

		set {
			if (_selectCreatureInventorySortIndex == value)
				return;

			_selectCreatureInventorySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "selectCreatureInventorySortIndex");
			ES2.Save(_selectCreatureInventorySortIndex, savePath);
		}
	}
	
	/// <summary>
	/// The equipment-exchange inventory's sort index, loaded and saved under its own key.
	/// </summary>
	public int equipmentExchangeInventorySortIndex {
		get {
			if (Global.IsInvalidValue(_equipmentExchangeInventorySortIndex)) {
				string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipmentExchangeInventorySortIndex");
				_equipmentExchangeInventorySortIndex = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
			}

			return _equipmentExchangeInventorySortIndex;
		}

		set {
			if (_equipmentExchangeInventorySortIndex == value)
				return;

			_equipmentExchangeInventorySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipmentExchangeInventorySortIndex");
			ES2.Save(_equipmentExchangeInventorySortIndex, savePath);
		}
	}
	
	public InventoryEquipSortType equipSortType
	{
		get {
			// Same None-marker lazy load as the other sort enums; an absent save gives the member
			// with value 0.
			if (_equipSortType == InventoryEquipSortType.None) {
				string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSortType");
				_equipSortType = ES2.Exists(savePath) ? (InventoryEquipSortType)ES2.Load<int>(savePath) : 0;
			}

			return _equipSortType;
		}

		set
		{
			if (_equipSortType == value)
				return;
			
			_equipSortType = value;
			
			string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipSortType");
			ES2.Save((int)_equipSortType, savePath);
		}
	}

    public InventoryRuneSortType RuneSortType
    {
        get
        {
            // Rune sort type loads the same way, from its own "runeSortType" key.
            if (_runeSortType == InventoryRuneSortType.None)
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "runeSortType");
                _runeSortType = ES2.Exists(savePath) ? (InventoryRuneSortType)ES2.Load<int>(savePath) : 0;
            }

            return _runeSortType;
        }

        set
        {
            if (_runeSortType == value)
                return;

            _runeSortType = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "runeSortType");
            ES2.Save((int)_runeSortType, savePath);
        }
    }

    public SelectEquipmentFilterType equipFilterType
    {
        get {
            // The equipment filter is cached like the sort types, with None as the marker and
            // value 0 as the default.
            if (_equipFilterType == SelectEquipmentFilterType.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipFilterType");
                _equipFilterType = ES2.Exists(savePath) ? (SelectEquipmentFilterType)ES2.Load<int>(savePath) : 0;
            }

            return _equipFilterType;
        }

        set
        {
            if (_equipFilterType == value)
                return;

            _equipFilterType = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "equipFilterType");
            ES2.Save((int)_equipFilterType, savePath);
        }
    }
	
	/// <summary>
	/// The next three dictionary sort indices use the same -1 cache and default-0 load, each under
	/// its own key.
	/// </summary>
	public int equipNormalDictionarySortIndex {
		get
		{
			if (Global.IsInvalidValue( _equipNormalDictionarySortIndex ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipNormalDictionarySortIndex" );
				_equipNormalDictionarySortIndex = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : 0;
			}

			return _equipNormalDictionarySortIndex;
		}

		set
		{
			if (_equipNormalDictionarySortIndex == value)
				return;

			_equipNormalDictionarySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipNormalDictionarySortIndex" );
			ES2.Save( _equipNormalDictionarySortIndex, savePath );
		}
	}
	
	public int equipSetDictionarySortIndex {
		get
		{
			if (Global.IsInvalidValue( _equipSetDictionarySortIndex ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipSetDictionarySortIndex" );
				_equipSetDictionarySortIndex = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : 0;
			}

			return _equipSetDictionarySortIndex;
		}

		set
		{
			if (_equipSetDictionarySortIndex == value)
				return;

			_equipSetDictionarySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipSetDictionarySortIndex" );
			ES2.Save( _equipSetDictionarySortIndex, savePath );
		}
	}
	
	public int equipPlatinumDictionarySortIndex {
		get
		{
			if (Global.IsInvalidValue( _equipPlatinumDictionarySortIndex ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipPlatinumDictionarySortIndex" );
				_equipPlatinumDictionarySortIndex = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : 0;
			}

			return _equipPlatinumDictionarySortIndex;
		}

		set
		{
			if (_equipPlatinumDictionarySortIndex == value)
				return;

			_equipPlatinumDictionarySortIndex = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "equipPlatinumDictionarySortIndex" );
			ES2.Save( _equipPlatinumDictionarySortIndex, savePath );
		}
	}

    public InventoryMonsterSortType monsterSortType
    {
        get {
            // Monster sort type, with None as the marker and 0 as the default.
            if (_monsterSortType == InventoryMonsterSortType.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "monsterSortType");
                _monsterSortType = ES2.Exists(savePath) ? (InventoryMonsterSortType)ES2.Load<int>(savePath) : 0;
            }

            return _monsterSortType;
        }

        set
        {
            if (_monsterSortType == value)
                return;
            
            _monsterSortType = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "monsterSortType");
            ES2.Save((int)_monsterSortType, savePath);
        }
    }

    public FriendSortType friendSortType
    {
        get {
            // Friend list sort type, saved under "FriendSortType".
            if (_friendSortType == FriendSortType.None) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "FriendSortType");
                _friendSortType = ES2.Exists(savePath) ? (FriendSortType)ES2.Load<int>(savePath) : 0;
            }

            return _friendSortType;
        }

        set
        {
            if (_friendSortType == value)
                return;
            
            _friendSortType = value;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "FriendSortType");
            ES2.Save((int)_friendSortType, savePath);
        }
    }

    /// <summary>
    /// Kept in memory only; it starts at -1 and is never saved.
    /// </summary>
    public int subScenarioReadInde {
        get {
            return _subScenarioReadInde;
        }

        set {
            _subScenarioReadInde = value;
        }
    }

    /// <summary>
    /// Kept in memory only, so it resets to false whenever the game restarts.
    /// </summary>
    public bool detailStatViewPercent
    {
        get {
            return _detailStatViewPercent;
        }

        set
        {
            if (_detailStatViewPercent == value)
                return;

            _detailStatViewPercent = value;
        }
    }

	public GuildSortType guildSortType
	{
		get {
			// Guild list sort type, cached and saved like the other sort enums.
			if (_guildSortType == GuildSortType.None) {
				string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "GuildSortType");
				_guildSortType = ES2.Exists(savePath) ? (GuildSortType)ES2.Load<int>(savePath) : 0;
			}

			return _guildSortType;
		}

		set {
			if (_guildSortType == value)
				return;

			_guildSortType = value;

			string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "GuildSortType");
			ES2.Save((int)_guildSortType, savePath);
		}
	}

    public VALRITOLanguage language
    {
        get {
            return _language;
        }
        
        set{
            // Only a real change is stored and broadcast: EventGenerator is told to refresh texts
            // and then gets the ChangeLanguageOnLobby scene event.
            if (_language == value)
                return;

            _language = value;

            EventGenerator.instance.UpdateLanguage(); //번역 변경/각 Window 안의 텍스트 변경
            EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.ChangeLanguageOnLobby);
        }
    }

    public VALRITOCountry country
    {
        get {
            return _country;
        }

        set {
        }
    }

    public VALRITOServerNode serverNode
    {
        get {
            // The node lives in system data. With no save it stays -1, and it is cast to
            // VALRITOServerNode as is.
            if (Global.IsInvalidValue(_serverNode)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "serverNode");
                _serverNode = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            return (VALRITOServerNode)_serverNode;
        }

        // Unlike most setters here, this one saves even when the value is unchanged.
        set {
            _serverNode = (int)value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "serverNode");
            ES2.Save(_serverNode, savePath);
        }
    }

    public VALRITOServerNode reservedServerNode
    {
        get {
            return _reservedServerNode;
        }
        set {
            _reservedServerNode = value;
        }
    }

    public int chattingChannel
    {
        get {
            // A loaded channel outside 0 to 99 is replaced by -1; for example, a saved 150 reads
            // as -1.
            if (Global.IsInvalidValue(_chattingChannel)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingChannel");
                _chattingChannel = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;

                if (_chattingChannel < 0 || 99 < _chattingChannel) {
                    _chattingChannel = -1;
                }
            }

            return _chattingChannel;
        }

        set {
            if (_chattingChannel == value)
                return;

            _chattingChannel = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingChannel");
            ES2.Save(_chattingChannel, savePath);
        }
    }

    public bool chattingWithGuild
    {
        // Reads the save on every get and overwrites the field each time, so the field never works
        // as a cache; with no save the value is true.
        get
        {
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingWithGuild");
            _chattingWithGuild = ES2.Exists(savePath) ? ES2.Load<bool>(savePath) : true;

            return _chattingWithGuild;
        }

        set
        {
            _chattingWithGuild = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "chattingWithGuild");
            ES2.Save(_chattingWithGuild, savePath);
        }
    }

    public bool chattingGuildAlarm
    {
        // Also reads the save on every get, but from user data and with a default of false.
        get
        {
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "chattingGuildAlarm");
            _chattingGuildAlarm = ES2.Exists(savePath) ? ES2.Load<bool>(savePath) : false;

            return _chattingGuildAlarm;
        }

        set
        {
            _chattingGuildAlarm = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "chattingGuildAlarm");
            ES2.Save(_chattingGuildAlarm, savePath);
        }
    }


    public bool isShowPromotion
    {
        get
        {
            // Defaults to shown: only a stored 0 turns it off, and any other stored value, such as
            // 5, counts as on.
            if (Global.IsInvalidValue(_isShowPromotion))
            {
                _isShowPromotion = 1;
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showPromotion");
                if (ES2.Exists(savePath))
                {
                    int savedValue = ES2.Load<int>(savePath);
                    if( savedValue == 0 )
                    { 
                        _isShowPromotion = 0;//꺼짐
                    }
                }
            }

            // True for any positive value, and the setter only ever writes 1 or 0.
            return _isShowPromotion > 0 ? true : false;
        }

        set
        {
            int apply = value ? 1 : 0;
            if (apply == _isShowPromotion)
                return;

            _isShowPromotion = apply;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "showPromotion");
            ES2.Save(_isShowPromotion, savePath);
        }
    }

	public int ageLimitAgreement
	{
		get
		{
			// Stored in user data with -1 when no answer is saved, so callers can tell "never
			// answered" from any saved value.
			if (Global.IsInvalidValue( _ageLimitAgreement ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "ageLimitAgreement" );
				_ageLimitAgreement = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : -1;
			}

			return _ageLimitAgreement;
		}

		set
		{
			if (_ageLimitAgreement == value)
				return;

			_ageLimitAgreement = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "ageLimitAgreement" );
			ES2.Save( _ageLimitAgreement, savePath );
		}
	}
	
	public int policyTermsAgreement
	{
		get
		{
			// Unlike ageLimitAgreement, this answer is kept in option data; -1 again means nothing
			// is saved.
			if (Global.IsInvalidValue( _policyTermsAgreement ))
			{
				string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "policyTermsAgreement" );
				_policyTermsAgreement = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : -1;
			}

			return _policyTermsAgreement;
		}

		set
		{
			if (_policyTermsAgreement == value)
				return;

			_policyTermsAgreement = value;

			string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, "policyTermsAgreement" );
			ES2.Save( _policyTermsAgreement, savePath );
		}
	}

    public bool autoSelectExpeditionMercenary
    {
        get
        {
            // Default on: with no save the value becomes 1, and any positive stored value counts
            // as true.
            if (Global.IsInvalidValue(_autoSelectExpeditionMercenary))
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "autoSelectExpeditionMercenary");
                _autoSelectExpeditionMercenary = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _autoSelectExpeditionMercenary > 0 ? true : false;
        }

        set
        {
            int apply = value ? 1 : 0;
            if (_autoSelectExpeditionMercenary == apply)
                return;

            _autoSelectExpeditionMercenary = apply;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "autoSelectExpeditionMercenary");
            ES2.Save(_autoSelectExpeditionMercenary, savePath);
        }
    }

    public bool autoSelectMercenary
    {
        get
        {
            // Also defaults on, but it is kept in option data, not user data.
            if (Global.IsInvalidValue(_autoSelectMercenary))
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "autoSelectMercenary");
                _autoSelectMercenary = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _autoSelectMercenary > 0 ? true : false;
        }

        set
        {
            int apply = value ? 1 : 0;
            if (_autoSelectMercenary == apply )
                return;

            _autoSelectMercenary = apply;
            // A real change fires the ChangeAutoSelectMercenary repeat-play event before the new
            // value is saved.
            EventGenerator.instance.RepeatPlay( RepeatPlayEvent.ChangeAutoSelectMercenary );
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "autoSelectMercenary");
            ES2.Save(_autoSelectMercenary, savePath);
        }
    }

    public int lastPlayedDungeonID
    {
        get
        {
            // -1 is both the marker and the no-save default, so a player with no saved dungeon
            // causes a save lookup on every get.
            if (_lastPlayedDungeonID == -1)
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "lastPlayedDungeonID");
                _lastPlayedDungeonID = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            return _lastPlayedDungeonID;
        }

        set
        {
            if (_lastPlayedDungeonID == value)
                return;

            _lastPlayedDungeonID = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "lastPlayedDungeonID");
            ES2.Save(_lastPlayedDungeonID, savePath);
        }
    }

    /// <summary>
    /// What the lobby's more-info button opens, as saved in mainLobbyMode.
    /// </summary>
    public static class MainLobbyMode
    {
        public const int AttackTeamInventory = 0;
        public const int LordMenu = 1;
        public const int FavoriteCharacter = 2;
    }

    public int mainLobbyMode
    {
        get
        {
            // An unsaved mode stays -1, so the save is checked again on each get until a mode is
            // stored.
            if( _mainLobbyMode == -1)
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mainLobbyMode");
                _mainLobbyMode = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            return _mainLobbyMode;
        }

        set
        {
            if (_mainLobbyMode == value)
                return;

            _mainLobbyMode = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "mainLobbyMode");
            ES2.Save(_mainLobbyMode, savePath);
        }
    }

    public void SetHitFaceImageTime( string time)
    {
        // Stores the caller's string as is; GetIsShowHitFaceImage compares it against a string it
        // builds from the date.
        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "HitFiceTime");
        ES2.Save(time, savePath);
    }

    /// <summary>
    /// True only when a string was saved and it equals today's UTC year, month and day joined with
    /// no separators or padding, so callers must save the same format.
    /// </summary>
    public bool GetIsShowHitFaceImage()
    {
        string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "HitFiceTime");

        if( ES2.Exists(savePath))
        {
            DateTime now = UtilFunc.GetUtcNow();

            string nowString = string.Format("{0}{1}{2}", now.Year, now.Month, now.Day);

            return (ES2.Load<string>(savePath)==nowString);
        }

        return false;
    }

    public bool isCompleteFirstPatch
    {
        get {
            // With no save the flag is 0, so only an explicit set to true marks the first patch as
            // done.
            if (Global.IsInvalidValue(_isCompleteFirstPatch)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isCompleteFirstPatch");
                _isCompleteFirstPatch = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _isCompleteFirstPatch == 1;
        }

        set {
            int apply = value ? 1 : 0;
            if (_isCompleteFirstPatch == apply)
                return;
            
            _isCompleteFirstPatch = apply;
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isCompleteFirstPatch");
            ES2.Save(_isCompleteFirstPatch, savePath);
        }
    }

    /// <summary>
    /// The sound options check the raw value for a change but store it clamped to 0 or 1; for
    /// example, setting 5 while 1 is stored saves 1.
    /// </summary>
    public int optoinSoundBGM
    {
        get {
            if (Global.IsInvalidValue(_optionSoundBGM)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSoundBGM");
                _optionSoundBGM = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _optionSoundBGM;
        }

        set
        {
            if (_optionSoundBGM == value)
                return;
            
            _optionSoundBGM = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSoundBGM");
            ES2.Save(_optionSoundBGM, savePath);
        }
    }

    public int optionSoundEffect
    {
        get {
            if (Global.IsInvalidValue(_optionSoundEffect)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSoundEffect");
                _optionSoundEffect = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _optionSoundEffect;
        }

        set
        {
            if (_optionSoundEffect == value)
                return;

            // Loop sounds are muted only when the requested value is exactly 0, and unmuted for
            // any other request before the clamp runs.
            Boolean checkRun = ( value == 0 ) ? true : false;
            SoundManager.instance.MuteLoopSound( checkRun );

            _optionSoundEffect = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSoundEffect");
            ES2.Save(_optionSoundEffect, savePath);
        }
    }

    public int optoinSoundSpeak
    {
        get {
            if (Global.IsInvalidValue(_optionSoundSpeak)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optoinSoundSpeak");
                // The save key uses the same spelling as the property name, which differs from the
                // field name.
                _optionSoundSpeak = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
            }

            return _optionSoundSpeak;
        }

        set
        {
            if (_optionSoundSpeak == value)
                return;
            
            _optionSoundSpeak = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optoinSoundSpeak");
            ES2.Save(_optionSoundSpeak, savePath);
        }
    }


    public int optionShake
    {
        get {
            if (Global.IsInvalidValue(_optionShake)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionShake");
                // Shake defaults to 0, unlike the sound options, which default to 1.
                _optionShake = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _optionShake;
        }

        set
        {
            if (_optionShake == value)
                return;
            
            _optionShake = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionShake");
            ES2.Save(_optionShake, savePath);
        }
    }

    public int optionSleep
    {
        get
        {
            if (Global.IsInvalidValue(_optionSleep))
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSleep");
                // The default is -1, and the setter allows only -1 or -2.
                _optionSleep = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            return _optionSleep;
        }

        set
        {
            if (_optionSleep == value)
                return;
            
            _optionSleep = value;
            // Any other value is replaced by -1 before it is saved; for example, setting 5 stores
            // and applies -1.
            if (_optionSleep != -1 
                && _optionSleep != -2) //유효성 검사
            {
                _optionSleep = -1;
            }

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionSleep");
            ES2.Save(_optionSleep, savePath);

            // Each accepted change goes straight to GameRule, so the screen timeout follows the
            // setting without a restart.
            GameRule.instance.SetScreenSleepTimeOut(_optionSleep, true);
        }
    }

    public NativePlatformOption nativePlatformOption
    {
        get
        {
            return _nativePlatformOption;
        }
    }

    public int optionScene
    {
        get {
            if (Global.IsInvalidValue(_optionScene)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionScene");
                // Scene option defaults to 0 and is clamped to 0 or 1 when set.
                _optionScene = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _optionScene;
        }

        set
        {
            if (_optionScene == value)
                return;
            
            _optionScene = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionScene");
            ES2.Save(_optionScene, savePath);
        }
    }

    /// <summary>
    /// The lowest of the graphic option values 0..2 (the one that turns outlines and extra effects
    /// off).
    /// </summary>
    public static class OptionGraphicQuality
    {
        public const int Low = 0;
    }

    public int optionGraphicQuality
    {
        get {
            if (Global.IsInvalidValue(_optionGraphicQuality)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionGraphicQuality");
                // Graphic quality runs from 0 to 2 and defaults to 2 when nothing is saved.
                _optionGraphicQuality = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 2;
            }

            return _optionGraphicQuality;
        }

        set
        {
            if (_optionGraphicQuality == value)
                return;
            
            _optionGraphicQuality = Mathf.Clamp( value, 0, 2 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionGraphicQuality");
            ES2.Save(_optionGraphicQuality, savePath);
        }
    }

    public int optionGraphicFrame
    {
        get {
            if (Global.IsInvalidValue(_optionGraphicFrame)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionGraphicFrame");
                // Frame option uses the same 0 to 2 range and default of 2 as graphic quality.
                _optionGraphicFrame = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 2;
            }

            return _optionGraphicFrame;
        }

        set
        {
            if (_optionGraphicFrame == value)
                return;

            _optionGraphicFrame = Mathf.Clamp( value, 0, 2 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionGraphicFrame");
            ES2.Save(_optionGraphicFrame, savePath);
        }
    }

    public int optionDungeonUI
    {
        get {
            if (Global.IsInvalidValue(_optionDungeonUI)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionDungeonUI");
                int dungeonUI = 0;
                // Outside play mode, the save is not touched and the value is 1; in play the saved
                // value (default 1) is used, and either way it is clamped to 0 or 1.
                if( Application.isPlaying == true ) {
                    dungeonUI = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 1;
                }
                else {
                    dungeonUI = 1;
                }
                _optionDungeonUI = Mathf.Clamp( dungeonUI, 0, 1 );

            }

            return _optionDungeonUI;
        }

        set
        {
            if (_optionDungeonUI == value)
                return;
            
            _optionDungeonUI = Mathf.Clamp( value, 0, 1 );
            
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "optionDungeonUI");
            ES2.Save(_optionDungeonUI, savePath);
        }
    }

    /// <summary>
    /// Filter types outside the dictionary read as 0. Known types load their own saved value the
    /// first time they are asked for, and 0 is the default.
    /// </summary>
    public InventoryFilterNotShow GetSortOptionFilter( InventoryFilterSaveType filterType ) {
        if (sortOptionFilterDic == null) {
            InitInventoryFilterDic();
        }

        if (!sortOptionFilterDic.ContainsKey( filterType )) {
            return 0;
        }

        if (Global.IsInvalidValue( sortOptionFilterDic[filterType] )) {
            // Each filter gets its own key, built from "sortOptionFilter_" and the enum member's
            // name.
            string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, string.Format("sortOptionFilter_{0}", filterType.ToString()) );
            sortOptionFilterDic[filterType] = ES2.Exists( savePath ) ? ES2.Load<int>( savePath ) : 0;
        }

        return (InventoryFilterNotShow)sortOptionFilterDic[filterType];
    }

    /// <summary>
    /// Adds a slot for every enum value from 0 through SortPlatina with the -1 marker; values past
    /// SortPlatina get no slot.
    /// </summary>
    void InitInventoryFilterDic() {
        sortOptionFilterDic = new Dictionary<InventoryFilterSaveType, int>();
        for( int i = 0; i < (int)InventoryFilterSaveType.SortPlatina + 1; i++ ) {
            sortOptionFilterDic.Add( (InventoryFilterSaveType)i, -1 );
        }
    }

    /// <summary>
    /// Ignores filter types without a slot and unchanged values; otherwise it caches and saves the
    /// new value under the same key the getter reads.
    /// </summary>
    public void SetSortOptionFilter( InventoryFilterSaveType filterType, InventoryFilterNotShow value ) {
        if (sortOptionFilterDic == null) {
            InitInventoryFilterDic();
        }

        if (!sortOptionFilterDic.ContainsKey( filterType )) {
            return;
        }

        if (sortOptionFilterDic[filterType] == (int)value)
            return;

        sortOptionFilterDic[filterType] = (int)value;

        string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOOptionData, string.Format("sortOptionFilter_{0}", filterType.ToString()) );
        ES2.Save( sortOptionFilterDic[filterType], savePath );
    }

    public bool isShowAwakeningSkill
    {
        get
        {
            if (Global.IsInvalidValue(_isShowAwakeningSkill))
            {
                // Defaults to shown, and only a stored 0 turns it off, the same way
                // isShowPromotion works.
                _isShowAwakeningSkill = 1;
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isShowAwakeningSkill");
                if (ES2.Exists(savePath))
                {
                    int savedValue = ES2.Load<int>(savePath);
                    if (savedValue == 0)
                    {
                        _isShowAwakeningSkill = 0;//꺼짐
                    }
                }
            }

            return _isShowAwakeningSkill > 0 ? true : false;
        }

        set
        {
            int apply = value ? 1 : 0;
            if (apply == _isShowAwakeningSkill)
                return;

            _isShowAwakeningSkill = apply;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isShowAwakeningSkill");
            ES2.Save(_isShowAwakeningSkill, savePath);
        }
    }

    public List<RewardType> dungeonEnterEventRewardTypeList {
        get {
            if (_dungeonEnterEventRewardTypeList == null ) {
                _dungeonEnterEventRewardTypeList = new List<RewardType>();
                // Builds exactly two slots, each from its own numbered key, with RewardType.Proof
                // for a slot that has no save.
                for ( int i = 0; i < 2; i++ ) {
                    string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "dungeonEnterEventRewardType" + i );
                    // The stored int is cut to a byte before the cast to RewardType, so only the
                    // low 8 bits survive; for example, a stored 257 gives the type with value 1.
                    RewardType rewardEvent = (RewardType)(Byte)(ES2.Exists( savePath ) ? (Byte)ES2.Load<int>( savePath ) : (int)RewardType.Proof);
                    _dungeonEnterEventRewardTypeList.Add( rewardEvent );
                }
            }

            return _dungeonEnterEventRewardTypeList;
        }

        set {

            // The change test compares list references, so changing the items of the same list and
            // assigning it back saves nothing.
            if (_dungeonEnterEventRewardTypeList == value)
                return;

            _dungeonEnterEventRewardTypeList = value;

            // Always writes both slots: a null or short list saves Proof for each missing slot, so
            // a one-item list stores its item and then Proof.
            for (int i = 0; i < 2; i++) {
                if (_dungeonEnterEventRewardTypeList != null && _dungeonEnterEventRewardTypeList.Count > i) {
                    string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "dungeonEnterEventRewardType" + i );
                    ES2.Save( (int)(Byte)_dungeonEnterEventRewardTypeList[i], savePath );
                }
                else {
                    string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "dungeonEnterEventRewardType" + i);
                    ES2.Save( (int)RewardType.Proof, savePath);
                }
            }
        }
    }

    public bool isEnteredToy
    {
        get
        {
            // Kept in system data; any stored non-zero value reads as true.
            if (_isEnteredToy == -1)
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "isEnteredToy");
                _isEnteredToy = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }
            return Convert.ToBoolean( _isEnteredToy );
        }

        set
        {
            // Stores 1 or 0 and saves on every set, even if the value did not change.
            _isEnteredToy = Convert.ToInt32(value);
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "isEnteredToy");
            ES2.Save(_isEnteredToy, savePath);
        }
    }

    /// <summary>
    /// Registration is taken as "not in guest mode", read from the shared instance.
    /// </summary>
    public static bool isAccountRegistered
    {
        get
        {
			return !instance.isGuestMode;
        }
    }

    public static bool isAccountLoggedIn
    {
        get
        {
			return false;
        }
    }

    public bool isShowTitleAtFirstTime {
        get {
            return _isShowTitleAtFirstTime;
        }
        set {
            _isShowTitleAtFirstTime = value;
        }
    }

    public bool isShowLobbyAtFirstTime {
        get {
            return _isShowLobbyAtFirstTime;
        }
        set {
            _isShowLobbyAtFirstTime = value;
        }
    }

	public bool isConnectAccoutnAtTitle {
		get {
			return _isConnectAccoutnAtTitle;
		}
		set {
			_isConnectAccoutnAtTitle = value;
		}
	}
	
	public bool isInspectServer {
		get {
			return _isInspectServer;
		}
		set {
			_isInspectServer = value;
		}
	}

    public uint gameRunCount
    {
        get
        {
            // uint.MaxValue marks "not loaded", and a missing save makes the count 0.
            if(Global.IsInvalidValue(_gameRunCount))
            {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "gameRunCount");
                _gameRunCount = ES2.Exists(savePath) ? ES2.Load<uint>(savePath) : 0;
            }

            return _gameRunCount;
        }

        set
        {
            // Saves only on a change, so writing the same count again costs no file access.
            if(_gameRunCount == value)
                return;
            _gameRunCount = value;
            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "gameRunCount");
            ES2.Save(_gameRunCount, savePath);
        }
    }

    public static GameConfig instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Must run before the open-direct getters are used, because those getters never load from the
    /// save; each field is only overwritten when its key exists.
    /// </summary>
    public void LoadUserConfig()
    {
        string savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "openDirectionID" );
        if(ES2.Exists(savePath))
        {
            _openDirectDungeonID = ES2.Load<int>( savePath );
        }
        savePath = UtilFunc.VALRITOSaveFilePath( VALRITOSaveDataType.VALRITOUserData, "openDirectWorldRegionID" );
        if (ES2.Exists(savePath))
        {
            _openDirectWorldRegionID  = ES2.Load<int>( savePath );
        }
    }

    /// <summary>
    /// Resets the two open-direct IDs in memory only, and the saved values are not touched, so a
    /// later LoadUserConfig brings them back.
    /// </summary>
    public void Clear()
    {
        _openDirectDungeonID = -1;
        _openDirectWorldRegionID = -1;
    }

    public void StopTimeScale()
    {
        // A clock that is already at 0 is left alone, so a second stop cannot overwrite the saved
        // speed with 0.
        if (UtilFunc.IsEqualFloat(timeScale, 0f))
            return;
        restoreTimeScale = timeScale;
        // Zero must be applied before isTimeStop is set; in the other order the setter would store
        // the 0 in restoreTimeScale and leave time running.
        timeScale = 0f;
        isTimeStop = true;
    }

    public void RestoreTimeScale()
    {
        // Only acts while the cached scale is 0.
        if (!UtilFunc.IsEqualFloat(timeScale, 0f))
            return;
        // The stop flag is cleared first so the setter below applies restoreTimeScale, instead of
        // just storing it again.
        isTimeStop = false;
        timeScale = restoreTimeScale;
    }

    public VALRITOCountry GetCountryOnGUI()
    {
        return VALRITOCountry.China;
    }

    /// <summary>
    /// Reads the singleton's language and maps each listed language to a two-letter tag; any other
    /// language gives "et".
    /// </summary>
    public string GetShortLanguage()
    {
        switch( instance.language )
        {
            case VALRITOLanguage.Korean:
                return "kr";
            case VALRITOLanguage.English:
                return "en";
            case VALRITOLanguage.Japanese:
                return "jp";
            case VALRITOLanguage.Chinese:
                return "cn";
            case VALRITOLanguage.Chinese_CN:
                return "cc";
            case VALRITOLanguage.Thai:
                return "th";
            case VALRITOLanguage.German:
                return "ge";
            case VALRITOLanguage.Spanish:
                return "sp";
            default:
                return "et";
        }
    }

    public string GetShortServerName()
    {
        string retString = string.Empty;

        // Maps the current server node to a two-letter tag; Global and every unlisted node give
        // "gb".
        switch( instance.serverNode )
        {
            case VALRITOServerNode.Asia:
                retString = "as";
                break;
            case VALRITOServerNode.Frontier:
                retString = "ft";
                break;
            case VALRITOServerNode.Japan:
                retString = "jp";
                break;
            case VALRITOServerNode.Korea:
                retString = "kr";
                break;
            case VALRITOServerNode.Global:
                retString = "gb";
                break;
            default:
                retString = "gb";
                break;
        }
        return retString;
    }

    public string GetShortSystemType()
    {
        return "a";
    }

    public bool isPatchLogUser {
        get {
            // Defaults to 0, so the flag is false until it is set to true.
            if (Global.IsInvalidValue(_isPatchLogUser)) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isPatchLogUser");
                _isPatchLogUser = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : 0;
            }

            return _isPatchLogUser > 0;
        }

        set {
            int apply = -1;
            if (value) {
                apply = 1;
            }
            else {
                apply = 0;
            }

            // The setter writes only 1 or 0, and saves only when that differs from the cache.
            if (apply != _isPatchLogUser) {
                _isPatchLogUser = apply;

                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "isPatchLogUser");
                ES2.Save(_isPatchLogUser, savePath);
            }
        }
    }

    public int giftDay
    {
        get
        {
            // Kept in system data with -1 when nothing is saved; the setter saves every
            // assignment, even an unchanged one.
            if( Global.IsInvalidValue(_giftDay) ) {
                string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "giftDay");
                _giftDay = ES2.Exists(savePath) ? ES2.Load<int>(savePath) : -1;
            }

            return _giftDay;
        }

        set
        {
            _giftDay = value;

            string savePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, "giftDay");
            ES2.Save(_giftDay, savePath);
        }
    }

    public bool openNightmareSystem {
        get {
            // True when the system-hide table has a row for the NightmareSystem notice id and that
            // row's enable is 1.
            return isSystemHide((int)EventNoticeEnum.NightmareSystem);
        }
    }

    private bool isSystemHide(int id)
    {
        // A missing row gives false, as does any enable value other than 1.
        SystemHideTable data = SystemHideTableManager.GetData(id);
        return data != null && data.enable == 1;
    }
}
