/*
 * Holds the player's lord: level, experience, points and gauges kept in anti-cheat obscured
 * fields, plus a look taken from gender data or an equipped costume. SetLordGender fills the
 * prefab, illustration and icon names from the gender table. SetCostume overwrites them, or on
 * null falls back to SetLordGender with the stored gender. Raising lordLevel can trigger the
 * newbie shop notification and a statistics report. The constructor builds a LordMasteryPower
 * bound to this object, and Clear resets it together with the lord's own fields, while
 * GetLobbyBackgroundAtlasType caches the last atlas it resolved by name.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class LordData {
    /// <summary>
    /// ObscuredTypes keep these values encoded in memory; their implicit conversions let the
    /// properties below read and write plain long, int and byte values.
    /// </summary>
    private ObscuredLong _lordID;
    
    // 용병 광고에 표시 되는 레벨
    private ObscuredInt _lordGauge;
    private ObscuredInt _lordGaugeServerData;
    private ObscuredInt _battlePoint;
    private ObscuredInt _enablePurchaseBattlePoint;
    
    // 용병 공훈
    private ObscuredInt _supportPoint;
    private ObscuredInt _enablePurchaseUtilPoint;
    // 용병 레벨
    // 스테이터스 표시하는 레벨
    private ObscuredInt _lordLevel;
    private ObscuredInt _exp;
    private ObscuredByte _activeAutoGauge;
    private ObscuredInt _masteryResetCount;

    /// <summary>
    /// Filled by the creatureData getter on first read and reused afterwards.
    /// </summary>
    private CreatureData _creatureData;
    private LordGenderData _lordGenderData;
    private CostumeData _costumeData;
    /// <summary>
    /// Costumes the lord owns, appended by AddRetentionCostumes; the getter returns this same list
    /// object, and Clear empties it in place rather than replacing it.
    /// </summary>
    private List<CostumeData> _retentionCostumes = new List<CostumeData>();

    //영웅 성별
    private bool _isMaleLord;
    /// <summary>
    /// Holds either the gender prefab name, which modelPrefabName passes through
    /// GameRule.GetCreaturePrefab on read, or, with a costume equipped, the costume prefab name
    /// returned as is.
    /// </summary>
    private string _modelPrefabName;

    public long lordID {
        get {
            return _lordID;
        }
        set {
            _lordID = value;
        }
    }
    
    public int lordGauge {
        get {
            return _lordGauge;
        }
    }
    public void SetLordGauge(int value)
    {
        _lordGauge = value;
    }

    public int lordGaugeServerData { 
        get
        {
            return _lordGaugeServerData;
        }
        set
        {
            _lordGaugeServerData = value;
		}
    }

    public int battlePoint {
        get {
            return _battlePoint;
        }
        set {
            _battlePoint = value;
        }
    }

    public int enablePurchaseBattlePoint {
        get {
            return _enablePurchaseBattlePoint;
        }
        set {
            _enablePurchaseBattlePoint = value;
        }
    }

    public int supportPoint {
        get { 
            return _supportPoint; 
        }
        set {
            _supportPoint = value;
        }
    }

    public int enablePurchaseUtilPoint {
        get { 
            return _enablePurchaseUtilPoint; 
        }
        set {
            _enablePurchaseUtilPoint = value;
        }
    }
    
    public int lordLevel {
        get {
            return _lordLevel;
        }
        set {
            // Compared before the assignment because the old level is gone once _lordLevel is
            // written. Side effects run only when the new level is strictly higher. Going from 9
            // to 10 shows the newbie shop notification (10 % 10 == 0) and reports to
            // GameStatistics. Going from 10 to 11 only reports, and setting the same or a lower
            // level does neither.
            bool increaseLordLevel = _lordLevel < value;
            _lordLevel = value;

            if (increaseLordLevel)
            {
                if ((int)_lordLevel % 10 == 0)
                    EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewbieShop, true);

                // The statistics call is skipped at level 0 and while the scene type is Init.
                if(_lordLevel > 0 && GameApp.instance.gameSceneType != GameSceneType.Init)
                    GameStatistics.instance.LordLevel();
            }
        }
    }

    public int exp {
        get {
            return _exp;
        }
        set {
            _exp = value;
        }
    }

    public byte activeAutoGauge {
        get {
            return _activeAutoGauge;
        }
        set {
            _activeAutoGauge = value;
        }
    }

    public int masteryResetCount {
        get {
            return _masteryResetCount;
        }
        set {
            _masteryResetCount = value;
        }
    }

    public CreatureData creatureData {
        get {
            // The first read fetches a fixed creature entry from CreatureDataManager and caches
            // it; if that lookup yields null, the fetch is repeated on the next read.
            if(_creatureData == null)
            {
                _creatureData = CreatureDataManager.GetData(1310721);
            }

            return _creatureData;

        }
    }

    public LordGenderData lordGenderData
    {
        get
        {
            return _lordGenderData;
        }
    }

    public CostumeData costumeData
    {
        get
        {
            return _costumeData;
        }
    }

    public List<CostumeData> retentionCostumes
    {
        get
        {
            return _retentionCostumes;
        }
    }
    public bool isMaleLord {
        get {
            return _isMaleLord;
        }
    }

    public string modelPrefabName
    {
        get
        {
            // With a costume the stored name is already the costume prefab; without one, the
            // stored gender prefab name is mapped through GameRule.GetCreaturePrefab on every
            // read.
            if (_costumeData != null)
                return _modelPrefabName;
            else
                return GameRule.GetCreaturePrefab(_modelPrefabName);
            
        }
    }

    /// <summary>
    /// Set by SetLordGender and left alone by SetCostume, so IsOriginalIllustName can tell the
    /// gender illustration apart from a costume illustration.
    /// </summary>
    public string originalillustName;

    private string _illustName;
    private string _iconName;

    public string illustName
    {
        get
        {
            return _illustName;
        }
    }

    public string iconName
    {
        get
        {
            return _iconName;
        }
    }

    private LordMasteryPower _lordMasteryPower;
    public LordMasteryPower lordMasteryPower
    {
        get
        {
            return _lordMasteryPower;
        }
    }

    public LordData()
    {
        // Passes this object so that each mastery created later can write its bonuses back through
        // lordData.lordMasteryPower.
        _lordMasteryPower = new LordMasteryPower(this);
    }

    /// <summary>
    /// Resets the lord for reuse, including the mastery container and all mastery bonuses. Gender
    /// data, costume, prefab, illustration and icon names go back to null, so SetLordGender has to
    /// run again before modelPrefabName, illustName or iconName give usable values.
    /// </summary>
    public void Clear()
    {
        _battlePoint = 0;
        _enablePurchaseBattlePoint = 0;
        _supportPoint = 0;
        _enablePurchaseUtilPoint = 0;
        _lordLevel = 0;
        _lordID = 0;
        _exp = 0;
        _masteryResetCount = 0;
        _lordGauge = 0;

        _lordGenderData = null;
        _costumeData = null;
        _isMaleLord = false;
        _modelPrefabName = null;
        _illustName = null;
        _iconName = null;

        _retentionCostumes.Clear();

        _lordMasteryPower.Clear();
    }

    /// <summary>
    /// Row 0 of the gender table is taken for male and row 1 for female. Prefab, illustration
    /// (GetCreatureIllustSpriteName called with 1 as its second argument) and icon all come from
    /// that row, overwriting them even if a costume is set. The illustration is also saved as
    /// originalillustName.
    /// </summary>
    public void SetLordGender(bool isMale)
    {
        _isMaleLord = isMale;
        
        if(isMale)
        {
            _lordGenderData = LordGenderDataManager.GetDataAtIndex(0);
            _modelPrefabName = lordGenderData.graphicPrefeb;
            _illustName = GameRule.GetCreatureIllustSpriteName(_lordGenderData.creatureIcon,1);
            _iconName = lordGenderData.creatureIcon;
        }
        else
        {
            _lordGenderData = LordGenderDataManager.GetDataAtIndex(1);
            _modelPrefabName = lordGenderData.graphicPrefeb;
            _illustName = GameRule.GetCreatureIllustSpriteName(_lordGenderData.creatureIcon, 1);
            _iconName = lordGenderData.creatureIcon;
        }
        originalillustName = _illustName;
    }

    public string ConvertMaleAnimationNameToFemale(string animationName)
    {
        // Replaces every occurrence of the text, e.g. "Lord_Attack" becomes "LordF_Attack"; a null
        // name throws.
        return animationName.Replace("Lord", "LordF");
    }

    public bool IsOriginalIllustName(string IllustName)
    {
        // Equal when CompareTo returns 0. originalillustName must already be set by SetLordGender,
        // because calling CompareTo on a null reference throws.
        if (originalillustName.CompareTo(IllustName) == 0)
            return true;

        return false;
    }

	public string GetFaceNameAsCostume(string faceName)
	{
        // Names that Global.IsInvalidValue rejects, and names without "Cos", come back unchanged.
        if (Global.IsInvalidValue(faceName)) return faceName;
        
        if(!faceName.Contains("Cos")) return faceName;
        // Parts 3 and 4 of the underscore split are rebuilt into the Emo_Lord_Cos_{0}_{1} pattern,
        // e.g. "A_B_Cos_12_3" gives "Emo_Lord_Cos_12_3". With fewer than five parts the index
        // throws and the string "-1" is returned instead.
        var splitBody = faceName.Split(new char[] { '_' });
        
		string CostumeNumber = string.Empty;
        string MotionNumber = string.Empty;
        try
        {
            CostumeNumber = splitBody[3];
            MotionNumber = splitBody[4];
        }
        catch(System.Exception)
        {
            return (-1).ToString();
        }

        var result = string.Format("Emo_Lord_Cos_{0}_{1}", CostumeNumber,MotionNumber);
        return result;
    }

    /// <summary>
    /// On null, the costume is removed and the gender look is restored through SetLordGender with
    /// the stored gender. Otherwise prefab, illustration and icon come from the costume, while
    /// originalillustName keeps the gender illustration.
    /// </summary>
    public void SetCostume(CostumeData costumeData)
    {
        _costumeData = costumeData;

        if (_costumeData == null)
        {
            SetLordGender(_isMaleLord);
            return;
        }

        _modelPrefabName = _costumeData.costumePrefeb;
        _illustName = GameRule.GetCreatureIllustSpriteName(_costumeData.costumeIcon);
        _iconName = _costumeData.costumeIcon;

    }

    public void AddRetentionCostumes(CostumeData costumeData)
    {
        // Null entries are dropped; duplicates are not checked and are appended again.
        if (costumeData == null)
            return;

        _retentionCostumes.Add(costumeData);
    }

    /// <summary>
    /// Premium costumes (premium &gt; 0) that have a row in CostumeLordPremiumDataManager get their
    /// own background atlas. Everything else falls back to the main lobby background, including a
    /// premium atlas that fails to load. A request for the same background name as last time
    /// returns the cached atlas without asking AtlasManager again.
    /// </summary>
    public UIAtlas GetLobbyBackgroundAtlasType()
    {
        if (costumeData != null && costumeData.premium > 0)
        {
            CostumeLordPremiumData premiumdata = CostumeLordPremiumDataManager.GetDataAtId(costumeData.costumeNumber);

            if (premiumdata != null)
            {
                if (previousAtlas != null && previousAtlasName.Equals(premiumdata.background))
                {
                    return previousAtlas;
                }
                UIAtlas atlas = AtlasManager.GetAtlasAsAtalsTableSprite(premiumdata.background);
                if (atlas != null)
                {
                    previousAtlas = atlas;
                    previousAtlasName = premiumdata.background;
                    return atlas;
                }
            }
        }

        // Also reached when the premium atlas could not be loaded; a cache hit needs the stored
        // name to be the main lobby name.
        if(previousAtlas != null && previousAtlasName.Equals (AtlasType.MainLobbyBackground.ToString()))
        {
            return previousAtlas;
        }

        // Cached without a null check, but a null atlas fails the cache test above, so the next
        // call asks AtlasManager again.
        UIAtlas atlas1 =  AtlasManager.GetAtlasSelf(AtlasType.MainLobbyBackground);
        previousAtlasName = AtlasType.MainLobbyBackground.ToString();
        previousAtlas = atlas1;
        return atlas1;


    }

    /// <summary>
    /// Name of the background held in previousAtlas; the two are always written together.
    /// </summary>
    string previousAtlasName = string.Empty;
    UIAtlas previousAtlas;
}
