/*
 * Loads a language-specific table of id-to-text rows as a Unity asset and turns game enums, ids
 * and numbers into display strings. A lazily created singleton picks the asset for the configured
 * language and falls back to Chinese_CN. It reloads itself when a language change event fires.
 * Nearly every lookup goes through GetStringAtValue, which maps an id to a row index through a
 * static dictionary, rebuilds that map whenever the table array changes, and falls back to a
 * linear scan of column 0. The GetString overloads either switch each enum member to a fixed id or
 * add the enum's value to an id block for that kind, and the table can also be saved to and
 * restored from a local ES2 file named after the current language.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class StringTableManager : ScriptableObject
{
	/// <summary>
	/// Returns the serialized array itself, not a copy. GetStringAtValue compares this reference
	/// with the one its id map was built from, so reassigning _data causes a rebuild, but changing
	/// elements of the same array in place at the same length does not.
	/// </summary>
	public StringTable[] data
	{ 
		get
		{
			return _data;
		}
	}
	/// <summary>
	/// Loading tips collected by CreateTipDesce. It is not a serialized field, so it starts as the
	/// empty list made in the constructor and is filled at most once per manager object that finds
	/// any tip.
	/// </summary>
	private List<string> tipDescs;

	/// <summary>
	/// Rows of the loaded asset. LoadDataCache can replace this array with one read from a local
	/// file.
	/// </summary>
	[SerializeField]
	private StringTable[] _data;

	/// <summary>
	/// Static id-to-index map shared by every manager object and always describing instance.data.
	/// Its keys come from each row's id field and its values are positions in that array.
	/// </summary>
	private static Dictionary<int, int> cacheTable;

	/// <summary>
	/// The array that cacheTable was built from, so a replaced table is detected.
	/// </summary>
	private static StringTable[] cacheTableSource;

	/// <summary>
	/// The singleton behind instance. It is null until the first access, and again briefly while
	/// OnUnload swaps languages.
	/// </summary>
	private static StringTableManager _instance = null;

	/// <summary>
	/// Gives a new object an empty table and an empty tip list, so data is never null and
	/// CreateTipDesce can read Count on a fresh object.
	/// </summary>
	public StringTableManager() 
	{
		_data = new StringTable[ 0 ];
		tipDescs = new List<string>();
	}

	/// <summary>
	/// Scans the singleton's rows, not this object's own _data, and compares each row's id field
	/// with id. The first match wins and a miss gives an empty string. Unlike GetStringAtValue, it
	/// uses no id map and never applies date-time formatting.
	/// </summary>
	public string GetDataId( int id )
	{
		foreach( StringTable stringData in instance.data )
		{
			if ( stringData.id.Equals( id ) )
			{
				return stringData.text;
			}
		}
		return string.Empty;
	}

	public void CreateTipDesce()
	{
		// An empty list means either a first call or that no tip row was found earlier. In the
		// second case, every call scans both ranges again.
		if ( tipDescs.Count > 0 )
			return;

		// First range: the texts "9001" to "9099" (three-digit zero padding), each passed to
		// DataFunc.ConvertHexU32 to get the row id. Ids with no row are skipped, so the list keeps
		// only the tips present in this language's table.
		for ( int i = 1; i <= 99; ++i )
		{
			string idStr = string.Format( "9{0:D3}", i );							
			int templateId = DataFunc.ConvertHexU32( idStr );

			// Each lookup is a linear scan of column 0 through GetDataWithValue on the singleton,
			// so building the list costs up to 1098 full scans of the table.
			StringTable data = GetDataWithValue( 0, templateId );
			if ( data == null ) continue;

			tipDescs.Add( data.text );
		}

		// Second range: "24001" to "24999". Its tips come after all tips of the first range, and
		// each range is added in ascending order.
		for ( int i = 1; i <= 999; ++i )
		{
			string idStr = string.Format( "24{0:D3}", i );							
			int templateId = DataFunc.ConvertHexU32( idStr );

			StringTable data = GetDataWithValue( 0, templateId );
			if ( data == null ) continue;

			tipDescs.Add( data.text );
		}
	}

	/// <summary>
	/// Every static lookup in this class goes through this property, so the first one triggers the
	/// asset load.
	/// </summary>
	public static StringTableManager instance
	{
		get { return LoadInstance(); }
	}
	
	/// <summary>
	/// Loads the singleton at most once while it stays non-null. The configured language is tried
	/// first, then Chinese_CN if that asset does not load. If both fail, this returns null and the
	/// next access tries again.
	/// </summary>
	private static StringTableManager LoadInstance()
	{
		if ( _instance == null )
		{
			_instance = CreateInstanceWithLanguage( GameConfig.instance.language );
			if ( _instance == null ) {
				_instance = CreateInstanceWithLanguage( VALRITOLanguage.Chinese_CN );
			}

			if ( _instance != null ) {
				// With OnUnload subscribed, a language update drops this singleton and loads the
				// table of the new language.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}
		
		return _instance;
	}
	
	private static StringTableManager CreateInstanceWithLanguage( VALRITOLanguage language )
	{
		// The Chinese_CN asset is plainly "stringtable_cn". Every other language appends its enum
		// name to that prefix. For a member named Foo, the asset would be "stringtable_cnFoo".
		// Renaming an VALRITOLanguage member therefore changes which asset is looked up.
		string assetName = (language == VALRITOLanguage.Chinese_CN) ? 
																"stringtable_cn" : 
																"stringtable_cn" + language.ToString();
		// Every language's asset sits under the same datatable_cn bundle folder; only the asset
		// name differs.
		string assetBundleName = ResourceManager.GetAssetBundlePath( "/Resources/datatable_cn", assetName , false );
		// Loads the asset as a StringTableManager, so its serialized _data comes from the asset.
		return ResourceManager.LoadResourceFromAssetBundle< StringTableManager >( assetBundleName, assetName , false );
	}
	
	/// <summary>
	/// Bounds-checked access. For a table of 10 rows, indices 0 to 9 return a row, while -1 or 10
	/// return null instead of throwing.
	/// </summary>
	public static StringTable GetDataAtIndex( int index )
	{
		if( index >= 0 &&
		    index < instance.data.Length ) {
			return instance.data[ index ];
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the first row whose column fieldNo, as read by StringTable.GetValueAtIndex, has the
	/// same ToString text as value. Comparing text lets an int 4097 match a stored "4097" or a long
	/// 4097. A miss gives null. Callers in this class pass 0 together with an id.
	/// </summary>
	public static StringTable GetDataWithValue( int fieldNo, object value )
	{ 
		foreach( StringTable data in instance.data ) {
			object data2 = data.GetValueAtIndex( fieldNo );
			if( data2.ToString() == value.ToString() ) {
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Uses the same text comparison as GetDataWithValue but returns the position, skipping null
	/// rows. -1 means no row matched.
	/// </summary>
	public static int GetIndexWithValue( int fieldNo, object value )
	{
		StringTable[] dataArray = instance.data;
		
		for( int i = 0; i < dataArray.Length; i++ ) {
			if( dataArray[ i ] == null ) continue;
			
			object data = dataArray[ i ].GetValueAtIndex( fieldNo );
			
			if( data.ToString() == value.ToString() ) {
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Handler for OnUpdateLanguage. The handler is removed before the field is cleared, so the old
	/// object stops receiving updates. Unloading unused assets lets the old table be released, and
	/// LoadInstance then loads the new language's table and subscribes the new object. The static
	/// id map is not cleared here; GetStringAtValue notices the different array on its next call.
	/// </summary>
	private void OnUnload()
	{
		if( _instance != null ) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	/// <summary>
	/// Writes the current _data as JSON to a local ES2 file whose name follows the current language
	/// setting, for LoadDataCache to restore later.
	/// </summary>
	public void SaveDataCache()
	{
		string strData = UtilFunc.JsonSerialize( _data );
		string fileName = GetCacheFileName();
		ES2.Save( strData, fileName );
	}
	
	/// <summary>
	/// Does nothing when no saved file exists, which leaves _data as it was. Replacing _data
	/// with a new array is what makes GetStringAtValue rebuild its id map.
	/// </summary>
	public void LoadDataCache()
	{
		// The file name comes from the language setting at this moment, which can differ from the
		// language this object was loaded for if the setting has changed since.
		string fileName = GetCacheFileName();
		if( !ES2.Exists( fileName ) )
			return;
		
		string strData = ES2.Load< string >( fileName );
		// The deserialized array replaces this object's rows in memory; every later lookup through
		// the singleton reads these rows.
		_data = UtilFunc.JsonDeserialize< StringTable[] >( strData );
	}
	
	/// <summary>
	/// True when a saved copy exists under the current language's file name. It does not check that
	/// the content can be deserialized.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists( fileName );
	}
	
	/// <summary>
	/// Builds the ES2 file name the same way asset names are built: "StringTable_CN" for
	/// Chinese_CN, otherwise that text followed by the enum member name, e.g. "StringTable_CNFoo"
	/// for a member Foo. It reads the language setting on each call.
	/// </summary>
	private string GetCacheFileName()
	{	
        string fileName = "StringTable_CN";
		VALRITOLanguage language = GameConfig.instance.language;
		return (language == VALRITOLanguage.Chinese_CN) ? fileName : fileName + language.ToString();
	}

	/// <summary>
	/// Main id lookup used by nearly every method here. Ids that Global.IsInvalidValue rejects give
	/// an empty string before the table is touched.
	/// </summary>
	public static string GetStringAtValue( int id ) 
	{
		if ( Global.IsInvalidValue(id) ) 
			return string.Empty;

		// The id-to-index map is built lazily and rebuilt whenever the table array it was built
		// from is no longer the current one or its size no longer matches, for example after a
		// language switch or LoadDataCache swaps in a different array. Dictionary.Add throws if
		// two entries share an id, so ids in the table must be unique.
		if ( cacheTable == null || cacheTableSource != instance.data || cacheTable.Count != instance.data.Length ) {
			// Capacity is set to the row count so that filling the map does not resize it.
			cacheTable = new System.Collections.Generic.Dictionary<int, int>( instance.data.Length );
			for( int i = 0; i < instance.data.Length; ++i ) {
				// Keys are the rows' id field and values are array positions that GetDataAtIndex
				// later uses. For example, if row 7 has id 12289, then 12289 maps to 7.
				cacheTable.Add( instance.data[ i ].id, i );
			}
			// Storing the array means later calls skip the rebuild as long as instance.data still
			// refers to it and its length is unchanged.
			cacheTableSource = instance.data;
		}
		
		string finalStr = string.Empty;
		if ( cacheTable != null ) {
			int foundIndex = -1;
			// A hit gives an index, which GetDataAtIndex still checks against the current array.
			if ( cacheTable.TryGetValue( id, out foundIndex ) ) {
				StringTable currentData = null;
				if ( ( currentData = GetDataAtIndex( foundIndex ) ) != null ) {
					finalStr = currentData.text;
					// Ids registered with TimeStringListDefineManager as date-time strings are
					// reformatted for the culture name of the configured language; all other texts
					// are returned as stored.
					return ( TimeStringListDefineManager.HasData( id, (int)StringTimeDataKind.Datetime ) ) ? UtilFunc.CulturizeDateTimeString( finalStr, EnumFunctions.instance.GetLanguageCultureName( GameConfig.instance.language ) ) : finalStr;
				}
			}
		}

		// Reached when the id is not in the map: a linear scan of column 0 decides, returning an
		// empty string on a miss. The date-time step below is applied to this result just as on
		// the map path, including to an empty string.
		finalStr = GetStringAtValueNoCache( id );
		return ( TimeStringListDefineManager.HasData( id, (int)StringTimeDataKind.Datetime ) ) ? UtilFunc.CulturizeDateTimeString( finalStr, EnumFunctions.instance.GetLanguageCultureName( GameConfig.instance.language ) ) : finalStr;
	}

	/// <summary>
	/// Uncached lookup that compares column 0 as text, like GetDataWithValue. It returns the stored
	/// text unchanged, or empty on a miss, with no date-time formatting.
	/// </summary>
	public static string GetStringAtValueNoCache( int id ) 
	{
		StringTable data = GetDataWithValue( 0, id );
		
		if ( data == null )
			return string.Empty;

		string returnStr = data.text;

		return returnStr; 
	}

	/// <summary>
	/// Fixed ids for the floating effect texts; any member not listed gives an empty string. Ignore
	/// shares its id with SkillEffectType.IgnoreDamageOfMovingType.
	/// </summary>
	public static string GetString( EffectStringVFXType stringVfxType )
	{
		switch( stringVfxType )
		{		
			case EffectStringVFXType.KnockDown:				return GetStringAtValue( 12289 );		
			case EffectStringVFXType.DotDamage:				return GetStringAtValue( 12290 );				
			case EffectStringVFXType.DrainHp:				return GetStringAtValue( 12291 );				
			case EffectStringVFXType.DrainByTarget:			return GetStringAtValue( 12292 );					
			case EffectStringVFXType.ReflectionDamage:		return GetStringAtValue( 12293 );					
			case EffectStringVFXType.CriticalDamageUp:		return GetStringAtValue( 12294 );						
			case EffectStringVFXType.DamageDependsOnMaxHp:	return GetStringAtValue( 12295 );							
			case EffectStringVFXType.RecoveryHp:			return GetStringAtValue( 12296 );
			case EffectStringVFXType.ReportHeight:			return GetStringAtValue( 12297 );
			case EffectStringVFXType.ReportJobType:			return GetStringAtValue( 12304 );
			case EffectStringVFXType.Dodge:					return GetStringAtValue( 12305 );
			case EffectStringVFXType.Ignore:				return GetStringAtValue( 12407 );
			default:										break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Separate texts for the lord variants of two effects. Any other member gives empty, not the
	/// text from GetString(EffectStringVFXType).
	/// </summary>
	public static string GetStringByLord( EffectStringVFXType stringVfxType )
	{
		switch( stringVfxType )
		{
		case EffectStringVFXType.RecoveryHp:				return GetStringAtValue( 12306 );
		case EffectStringVFXType.DotDamage:					return GetStringAtValue( 12307 );
		default:											break;
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Skill slot positions 0 to 4 each have a fixed text; any other index gives empty.
	/// </summary>
	public static string GetStringBySkillIndex( int index )
	{
		switch( index )
		{
			case 0: 	return GetStringAtValue( 12392 ); 
			case 1: 	return GetStringAtValue( 12393 ); 
			case 2: 	return GetStringAtValue( 12400 ); 
			case 3: 	return GetStringAtValue( 12401 );
			case 4:		return GetStringAtValue( 9363 );
			default:						break;
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Fixed id per target kind; unlisted kinds give empty.
	/// </summary>
	public static string GetString( SkillTargetType type )
	{
		switch( type )
		{
			case SkillTargetType.All:					return GetStringAtValue( 12308 );	
			case SkillTargetType.AllWithoutCaster:		return GetStringAtValue( 12309 );
			case SkillTargetType.Caster:				return GetStringAtValue( 12310 );
			case SkillTargetType.Oppoenent:				return GetStringAtValue( 12311 );
			case SkillTargetType.Party:					return GetStringAtValue( 12312 );
			case SkillTargetType.PartyWithoutCaster:	return GetStringAtValue( 12313 );
			case SkillTargetType.Tile:					return GetStringAtValue( 12320 );
			default:					break;
		}
		
		return string.Empty;
	}
	
	public static string GetString( SkillEffectType type )
	{
		switch( type )
		{
			// This first switch folds Target_pull and Target_push into PullTarget and PushTarget,
			// so the second switch gives them those names.
			case SkillEffectType.Target_pull:			type = SkillEffectType.PullTarget; break;
			case SkillEffectType.Target_push:			type = SkillEffectType.PushTarget; break;
			default:									break;
		}
		
		switch( type )
		{
			case SkillEffectType.Damage:							return GetStringAtValue( 12321 );
			case SkillEffectType.Heal:								return GetStringAtValue( 12322 );
			case SkillEffectType.DamageAndHeal:						return GetStringAtValue( 12323 );
			case SkillEffectType.DamageDividing:					return GetStringAtValue( 12324 );
			case SkillEffectType.HitTheWall:						return GetStringAtValue( 12325 );
			case SkillEffectType.DotDamage:							return GetStringAtValue( 12326 );
			case SkillEffectType.NoAttack:							return GetStringAtValue( 12327 );
			case SkillEffectType.Invincible:						return GetStringAtValue( 12328 );
			case SkillEffectType.Stun:								return GetStringAtValue( 12329 );
			case SkillEffectType.Confusion:							return GetStringAtValue( 12336 );
			case SkillEffectType.Charmed:							return GetStringAtValue( 12337 );
			case SkillEffectType.RecallParty:						return GetStringAtValue( 12338 );
			case SkillEffectType.MoveDown:							return GetStringAtValue( 12339 );
			case SkillEffectType.MoveUp:							return GetStringAtValue( 12340 );
			case SkillEffectType.Agrro:								return GetStringAtValue( 12341 );
			case SkillEffectType.CRUpConst:							return GetStringAtValue( 12342 );
			case SkillEffectType.DamageGrade:						return GetStringAtValue( 12343 );
			case SkillEffectType.APUpConst:							return GetStringAtValue( 12344 );
			case SkillEffectType.APDownConst:						return GetStringAtValue( 12345 );
			case SkillEffectType.ReplaceAttacked:					return GetStringAtValue( 12352 );
			case SkillEffectType.DrainHp:							return GetStringAtValue( 12353 );
			case SkillEffectType.DrainByTarget:						return GetStringAtValue( 12354 );
			case SkillEffectType.Weakness:							return GetStringAtValue( 12355 );
			case SkillEffectType.DRUpConst:							return GetStringAtValue( 12356 );
			case SkillEffectType.ReflectionDamage:					return GetStringAtValue( 12357 );
			case SkillEffectType.DamageUpWithTargetNum:				return GetStringAtValue( 12358 );
			case SkillEffectType.HPUpConst:							return GetStringAtValue( 12359 );
			case SkillEffectType.CriticalDamageUp:					return GetStringAtValue( 12360 );
			case SkillEffectType.DamageDependsOnMaxHp:				return GetStringAtValue( 12361 );
			case SkillEffectType.HealDependsOnMaxHp:				return GetStringAtValue( 12368 );
			case SkillEffectType.CastBuff:							return GetStringAtValue( 12369 );
			case SkillEffectType.DRDownConst:						return GetStringAtValue( 12370 );
			case SkillEffectType.CRDownConst:						return GetStringAtValue( 12371 );
			case SkillEffectType.SuddenDeath:						return GetStringAtValue( 12372 );
			case SkillEffectType.ReplaceAttackedTarget:				return GetStringAtValue( 12373 );
			case SkillEffectType.APUpRate:							return GetStringAtValue( 12390 );
			case SkillEffectType.APDownRate: 						return GetStringAtValue( 12391 );
			case SkillEffectType.SuddenDeathBuff: 					return GetStringAtValue( 12403 );
			case SkillEffectType.Provoked: 							return GetStringAtValue( 12404 );
			case SkillEffectType.Sleep: 							return GetStringAtValue( 12405 );
			// Sleep2 has no row of its own. It is the Sleep text followed by the digit 2, so a
			// Sleep text "S" becomes "S2".
			case SkillEffectType.Sleep2:							return string.Format( "{0}{1}", GetStringAtValue( 12405 ), 2 );
			case SkillEffectType.Protection: 						return GetStringAtValue( 12406 );
			case SkillEffectType.DespellAll: 						return GetStringAtValue( 12408 );
			case SkillEffectType.DespellBuff: 						return GetStringAtValue( 12409 );
			case SkillEffectType.DespellDebuff: 					return GetStringAtValue( 12416 );
			case SkillEffectType.DamageDependsOnMaxHpUtility: 		return GetStringAtValue( 12417 );
            // Both utility variants of HP-based damage share one text, as do HPRegen with Heal and
            // IgnoreDamageOfMovingType with the Ignore effect text.
            case SkillEffectType.DamageDependsOnCurHpUtility:       return GetStringAtValue(12417);
			case SkillEffectType.PushTarget: 						return GetStringAtValue( 12418 );
			case SkillEffectType.PullTarget: 						return GetStringAtValue( 12419 );
			case SkillEffectType.PositionSwap: 						return GetStringAtValue( 12420 );
			case SkillEffectType.IgnoreHellfireDamage:				return GetStringAtValue( 12421 );
			case SkillEffectType.IgnoreDamageOfMovingType:			return GetStringAtValue( 12407 );
			case SkillEffectType.DRUpRate:							return GetStringAtValue( 12422 );
			case SkillEffectType.DRDownRate:						return GetStringAtValue( 12423 );		
			case SkillEffectType.HPRegen:							return GetStringAtValue( 12322 );
			case SkillEffectType.Seal:								return GetStringAtValue( 12424 );		
			case SkillEffectType.Curse:								return GetStringAtValue( 12425 );		
			case SkillEffectType.CopyBuff:							return GetStringAtValue( 12432 );		
			case SkillEffectType.DoubleAttack:						return GetStringAtValue( 12433 );					
			default:
				// Kinds with no fixed id fall back to the immune-skill table, keyed by the enum
				// value cast to byte, which keeps only its low eight bits. No row there gives
				// empty.
				SkillImmuneTalbe data = SkillImmuneTalbeManager.GetData( ( byte )type );
				if ( data != null )
					return data.immuneString;
				break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Fixed id per affected-target category; other values give empty.
	/// </summary>
	public static string GetString( SkillAffectedType type )
	{
		switch( type )
		{
			case SkillAffectedType.Damage:				return GetStringAtValue( 12374 );
			case SkillAffectedType.Heal:				return GetStringAtValue( 12375 );
			case SkillAffectedType.DamageNHeal:			return GetStringAtValue( 12376 );
			case SkillAffectedType.Buff:				return GetStringAtValue( 12377 );
			case SkillAffectedType.Debuff:				return GetStringAtValue( 12384 );
			case SkillAffectedType.Utility:				return GetStringAtValue( 12385 );
			default:									break;
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Battle notice texts by fixed id; unlisted members give empty.
	/// </summary>
	public static string GetString( BattleString stringId )
	{
		switch( stringId )
		{
			case BattleString.ConfirmEndTurn:					return GetStringAtValue( 20481 );
			case BattleString.TakeSkillFromTile:				return GetStringAtValue( 20482 );
			case BattleString.AutoPlayStart:					return GetStringAtValue( 20483 );
			case BattleString.AutoPlayEnd:						return GetStringAtValue( 20484 );
			case BattleString.LackMana:							return GetStringAtValue( 20485 );
			case BattleString.LackHp:							return GetStringAtValue( 20486 );
			case BattleString.CantAutoPlay:						return GetStringAtValue( 20552 );
			case BattleString.CantAutoPlayInSubMissionDungeon:	return GetStringAtValue( 20553 );
			case BattleString.OnlyAutoPlayInPVP:				return GetStringAtValue( 20560 );	
			case BattleString.CantMenuButtonsInTutorialMap:		return GetStringAtValue( 20561 );
			case BattleString.CantTopMenuButtonOnLordSkill:		return GetStringAtValue( 20562 );
			case BattleString.NeedMoreMembers:					return GetStringAtValue( 10022 );
			case BattleString.CantLordSkillOnAutoPlay:			return GetStringAtValue( 20563 );
			case BattleString.ReserveLordSkillOnAutoPlay:		return GetStringAtValue( 20593 );
			case BattleString.CancelLordSkillOnAutoPlay:		return GetStringAtValue( 20594 );
			case BattleString.ReserveTagCharacter:				return GetStringAtValue( 20595 );
			case BattleString.CancelReserveTagCharacter:		return GetStringAtValue( 20596 );
			case BattleString.RevivalCharacter:					return GetStringAtValue( 20597 );
			case BattleString.TurnOverMissionFail:				return GetStringAtValue( 20629 );
			case BattleString.ChangePreSpawnCharacter:			return GetStringAtValue( 20630 );
			case BattleString.ChangeMercenaryAfterEndTurn:		return GetStringAtValue( 20631 );
			case BattleString.CannotUsePortalTileBlock:			return GetStringAtValue( 20632 );
			case BattleString.CannotUsePortalLinkedBlock:		return GetStringAtValue( 20633 );
			case BattleString.AlramLastTurn:					return GetStringAtValue( 20512 );
			case BattleString.CancelMercenaryPreCharacterRespawn:	return GetStringAtValue( 20736 );
			case BattleString.TutorialSkipContents:				return GetStringAtValue( 37987 );
			case BattleString.TutorialButtonTitle:				return GetStringAtValue( 37986 );
			case BattleString.TutorialDetailBox:				return GetStringAtValue( 37641 );
			case BattleString.NoTileLordCharacterSpawnTile:		return GetStringAtValue( 20793 );
			case BattleString.TurnOverMissionAllAlive:			return GetStringAtValue( 9060 );
			case BattleString.TurnOverMissionOneAlive:			return GetStringAtValue( 9061 );
			case BattleString.ReserveGuildSkillOnAutoPlay:		return GetStringAtValue( 90899 );
			case BattleString.CancelGuildSkillOnAutoPlay:		return GetStringAtValue( 90900 );
			case BattleString.AwakeningSkillDisableRemainTurn:	return GetStringAtValue( 20808 );
			case BattleString.AwakeningSkillDisableUsed:		return GetStringAtValue( 20809 );
			default:											break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Message box texts by fixed id; unlisted kinds give empty.
	/// </summary>
	public static string GetString( MessageBoxType kind )
	{	
		switch( kind )
		{
			case MessageBoxType.Cost:												return GetStringAtValue( 20487 );				
			case MessageBoxType.Gold:												return GetStringAtValue( 20488 );								
			case MessageBoxType.Cash:												return GetStringAtValue( 20489 );								
			case MessageBoxType.ChargeStamina:										return GetStringAtValue( 9606 );				
			case MessageBoxType.Quit:												return GetStringAtValue( 20497 );				
			case MessageBoxType.AttackTeam:											return GetStringAtValue( 20498 );
			case MessageBoxType.Sell:												return GetStringAtValue( 20499 );
			case MessageBoxType.RevivalItemMessage:									return GetStringAtValue( 20752 );
			case MessageBoxType.GiveUp:												return GetStringAtValue( 20501 );
			case MessageBoxType.PVPConfirmComposeTeam:								return GetStringAtValue( 29267 );
			case MessageBoxType.ArenaConfirmComposeTeam:							return GetStringAtValue( 90969 );
			case MessageBoxType.PVPNotRegistered:									return GetStringAtValue( 20564 );
			case MessageBoxType.PVPTeam:											return GetStringAtValue( 20565 );
			case MessageBoxType.ChargePVPStamina:									return GetStringAtValue( 20566 );
			case MessageBoxType.PVPConfirmResetMatching:							return GetStringAtValue( 65553 );
			case MessageBoxType.PVPConfirmRevenge:									return GetStringAtValue( 20567 );
			case MessageBoxType.TutorialRegion:										return GetStringAtValue( 20568 );	
			case MessageBoxType.ConfirmApplyGameSnapShot:							return GetStringAtValue( 20569 );
			case MessageBoxType.ConfirmApplyGameSnapShotForPVP:						return GetStringAtValue( 20774 );
			case MessageBoxType.PVPHasBeenDefeated:									return GetStringAtValue( 20775 );
			case MessageBoxType.ConfirmDeleteMyDungeonBoardContent:					return GetStringAtValue( 20576 );
			case MessageBoxType.UseStaminaPotion:									return GetStringAtValue( 20577 );
			case MessageBoxType.SetLordSkill:										return GetStringAtValue( 20578 );
			case MessageBoxType.SetLordAttackSkill:									return GetStringAtValue( 20579 );
			case MessageBoxType.UsePVPStaminaPotion:								return GetStringAtValue( 20599 );
			case MessageBoxType.BoardContentReported:								return GetStringAtValue( 20600 );
			case MessageBoxType.DimensionTeamNotPlayable:							return GetStringAtValue( 20601 );
			case MessageBoxType.DimensionConfirmRestart:							return GetStringAtValue( 20608 );
			case MessageBoxType.DimensionConfirmReMatching:							return GetStringAtValue( 20609 );
			case MessageBoxType.DimensionConfirmGiveUp:								return GetStringAtValue( 20610 );
			case MessageBoxType.PVPConfirmGiveUP:									return GetStringAtValue( 20611 );
			case MessageBoxType.ReChargeStaminaInTopMenu:							return GetStringAtValue( 26951 );
			case MessageBoxType.ReChargePVPStaminaInTopMenu:						return GetStringAtValue( 26952 );
			case MessageBoxType.FullStamina:										return GetStringAtValue( 26953 );
			case MessageBoxType.FullPVPStamina:										return GetStringAtValue( 26962 );
			case MessageBoxType.TutorialSkipContents:								return GetStringAtValue( 37985 );	
			case MessageBoxType.TutorialButtonTitle:								return GetStringAtValue( 37984 );	
			case MessageBoxType.PackageShopCloseConfirm:							return GetStringAtValue( 8465 );	
			case MessageBoxType.PackageShopCloseShowAgainInLobby:					return GetStringAtValue( 8533 );	
			case MessageBoxType.PackageShopBuyMonthlyDeliveryComplete:				return GetStringAtValue( 8466 );
			case MessageBoxType.PackageShopMonthlyDeliveryAlreadyApplied:			return GetStringAtValue( 8467 );	
			case MessageBoxType.ChangeServerNode:									return GetStringAtValue( 8822 );
            case MessageBoxType.PotentialRestore:                                   return GetStringAtValue(9044);
			case MessageBoxType.GuildRaidGiveUp:									return GetStringAtValue( 90904 );
			case MessageBoxType.ConfirmApplyGameSnapShotForDefense:					return GetStringAtValue( 77929 );
			case MessageBoxType.DefenseQuitMessage:									return GetStringAtValue( 78089 ); 
			case MessageBoxType.DefenseTeam:										return GetStringAtValue( 65618 ); 
			case MessageBoxType.PVPDefenseTeam:										return GetStringAtValue( 65617 ); 
			case MessageBoxType.ArcadeAttackTeamNeedTwoPairs:						return GetStringAtValue( 91025 );
			case MessageBoxType.GuildRaidPracticeGiveUp:							return GetStringAtValue( 91138 );
			case MessageBoxType.WorldBossGiveUp:									return GetStringAtValue( 151943 );
			default:
				break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Unlike the other sort-name switches, an unlisted sort type gives the text at 24596 rather
	/// than empty. PairJobType reuses the JobType text.
	/// </summary>
	public static string GetString( InventoryCreatureSortType type )
	{
		switch( type )
		{
			case InventoryCreatureSortType.Grade:			return GetStringAtValue( 24577 );
			case InventoryCreatureSortType.Level:			return GetStringAtValue( 24578 );
			case InventoryCreatureSortType.Name:			return GetStringAtValue( 24579 );
			case InventoryCreatureSortType.JobType:			return GetStringAtValue( 24580 );
			case InventoryCreatureSortType.Time:			return GetStringAtValue( 24581 );
			case InventoryCreatureSortType.None:			return GetStringAtValue( 24582 );
			case InventoryCreatureSortType.AttackTeam:		return GetStringAtValue( 25381 );
			case InventoryCreatureSortType.Power:			return GetStringAtValue( 9304 );
			case InventoryCreatureSortType.JobRock:			return GetStringAtValue( 9305 );
			case InventoryCreatureSortType.JobScissor:		return GetStringAtValue( 9312 );
			case InventoryCreatureSortType.JobPaper:		return GetStringAtValue( 9313 );
			case InventoryCreatureSortType.Favorite:		return GetStringAtValue( 38693 );
			case InventoryCreatureSortType.PairCombatPower:	return GetStringAtValue( 90984 );
			case InventoryCreatureSortType.PairGradeSum:	return GetStringAtValue( 90985 );
			case InventoryCreatureSortType.PairJobType:		return GetStringAtValue( 24580 );	
			default:												break;
		}
		
		return GetStringAtValue( 24596 );
	}

	/// <summary>
	/// isGuild matters only for Add, where it picks the guild text over the friend one. Power goes
	/// through the UIText overload, which uses the key's own value as the id.
	/// </summary>
	public static string GetString( FriendSortType type, bool isGuild = false )
	{
		switch( type )
		{
			case FriendSortType.Add:					return ( isGuild )? GetStringAtValue( 90217 ) : GetStringAtValue( 8581 );
			case FriendSortType.DecreaseGrade:			return GetStringAtValue( 8577 );
			case FriendSortType.IncreaseGrade:			return GetStringAtValue( 8578 );
			case FriendSortType.LastLoginTime:			return GetStringAtValue( 8580 );
			case FriendSortType.Name:					return GetStringAtValue( 24579 );
			case FriendSortType.Rock:					return GetStringAtValue( 26712 );
			case FriendSortType.Scissor:				return GetStringAtValue( 26713 );
			case FriendSortType.Paper:					return GetStringAtValue( 26720 );
			case FriendSortType.Power:					return GetString( UIText.CommonPowerPoint );
			case FriendSortType.GuildRaidRecommend:		return GetStringAtValue( 143369 );
			case FriendSortType.PowerDesc:				return GetStringAtValue( 9301 );
			case FriendSortType.PowerAsc:				return GetStringAtValue( 9302 );
			default:									break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Only Level has a name; every other guild sort gives empty.
	/// </summary>
	public static string GetString( GuildSortType type )
	{
		switch( type )
		{
			case GuildSortType.Level:					return GetStringAtValue( 90230 );
			default:									break;
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Grade reuses 8577, the same text FriendSortType.DecreaseGrade shows.
	/// </summary>
	public static string GetString( EquipmentNormalDictionarySortType type )
	{
		switch( type )
		{
			case EquipmentNormalDictionarySortType.Quality:			return GetStringAtValue( 16425 );
			case EquipmentNormalDictionarySortType.Grade:			return GetStringAtValue( 8577 );
			case EquipmentNormalDictionarySortType.Kind:			return GetStringAtValue( 16432 );	
			default:												break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// LowGrade and HighGrade reuse the texts of FriendSortType.IncreaseGrade and DecreaseGrade.
	/// </summary>
	public static string GetString( EquipmentSetDictionarySortType type )
	{
		switch( type )
		{
			case EquipmentSetDictionarySortType.LowGrade:			return GetStringAtValue( 8578 );
			case EquipmentSetDictionarySortType.HighGrade:			return GetStringAtValue( 8577 );
			case EquipmentSetDictionarySortType.LowName:			return GetStringAtValue( 16435 );	
			case EquipmentSetDictionarySortType.Time:				return GetStringAtValue( 16424 );	
			default:												break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Equipment and rune inventory sorts use the same id for each matching member, so their labels
	/// match.
	/// </summary>
	public static string GetString( InventoryEquipSortType type )
	{
		switch( type )
		{
			case InventoryEquipSortType.Grade:					return GetStringAtValue( 24577 );
			case InventoryEquipSortType.DataID:					return GetStringAtValue( 24583 );
			case InventoryEquipSortType.Time:					return GetStringAtValue( 24581 );
			case InventoryEquipSortType.None:					return GetStringAtValue( 24582 );			
			case InventoryEquipSortType.Quality:				return GetStringAtValue( 26726 );
			case InventoryEquipSortType.Enchant:				return GetStringAtValue( 24727 );
			default:											break;
		}
		
		return string.Empty;
	}
	
	public static string GetString( InventoryRuneSortType type )
	{
		switch( type )
		{
			case InventoryRuneSortType.Grade:					return GetStringAtValue( 24577 );
			case InventoryRuneSortType.DataID:					return GetStringAtValue( 24583 );
			case InventoryRuneSortType.Time:					return GetStringAtValue( 24581 );
			case InventoryRuneSortType.None:					return GetStringAtValue( 24582 );			
			case InventoryRuneSortType.Quality:					return GetStringAtValue( 26726 );
			case InventoryRuneSortType.Enchant:					return GetStringAtValue( 24727 );
			default:											break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// The All filter and the five slot filters; other values give empty.
	/// </summary>
	public static string GetString( SelectEquipmentFilterType type )
	{
		switch( type )
		{
			case SelectEquipmentFilterType.All:					return GetStringAtValue( 16440 );
			case SelectEquipmentFilterType.Slot1:				return GetStringAtValue( 16441 );
			case SelectEquipmentFilterType.Slot2:				return GetStringAtValue( 16448 );
			case SelectEquipmentFilterType.Slot3:				return GetStringAtValue( 16449 );
			case SelectEquipmentFilterType.Slot4:				return GetStringAtValue( 16450 );
			case SelectEquipmentFilterType.Slot5:				return GetStringAtValue( 16451 );
			default:											break;
		}		
		
		return string.Empty;
	}
	
	/// <summary>
	/// Monster sort labels share the creature sort ids for Time, Level, Name, JobType and None.
	/// </summary>
	public static string GetString( InventoryMonsterSortType type )
	{
		switch( type )
		{
			case InventoryMonsterSortType.Time:					return GetStringAtValue( 24581 );
			case InventoryMonsterSortType.Utilization:			return GetStringAtValue( 24584 );
			case InventoryMonsterSortType.Level:				return GetStringAtValue( 24578 );
			case InventoryMonsterSortType.Name:					return GetStringAtValue( 24579 );
			case InventoryMonsterSortType.JobType:				return GetStringAtValue( 24580 );
			case InventoryMonsterSortType.None:					return GetStringAtValue( 24582 );
			default:											break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Terrain names. Any unlisted kind gives the text at 4114 instead of empty.
	/// </summary>
	public static string GetString( MovingType type )
	{
		switch ( type )
		{
			case MovingType.Plain:										return GetStringAtValue( 4100 );
			case MovingType.Water:										return GetStringAtValue( 4101 );
			case MovingType.Swamp:										return GetStringAtValue( 4102 );
			case MovingType.Glacier:									return GetStringAtValue( 4103 );
			case MovingType.Thornbush:									return GetStringAtValue( 4104 );
			case MovingType.Lava:										return GetStringAtValue( 4105 );
			case MovingType.Poison:										return GetStringAtValue( 4112 );
			case MovingType.Sky:										return GetStringAtValue( 4113 );
			// SuddenDeath returns a fixed literal rather than a table row, so it does not change
			// with the language setting.
			case MovingType.SuddenDeath:								return "즉사";
			case MovingType.DeepWater:									return GetStringAtValue( 4116 );
			default: return GetStringAtValue( 4114 );
		}
	}
	
	/// <summary>
	/// Only Damage has a suffix text; other kinds give empty.
	/// </summary>
	public static string GetString( MovingTypeStringType type )
	{
		switch( type )
		{
		case MovingTypeStringType.Damage: return GetStringAtValue( 4115 );
		default:
			break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Joins a terrain name and a suffix with nothing between them: name "N" and suffix "S" give
	/// "NS". A suffix kind without text leaves just the name.
	/// </summary>
	public static string GetString( MovingType type, MovingTypeStringType stringType )
	{
		string frontStr = GetString( type );
		string backStr = GetString( stringType );
		return string.Format( "{0}{1}", frontStr, backStr );
	}
	
	/// <summary>
	/// Lord active skill names by fixed id; other values give empty.
	/// </summary>
	public static string GetString( LordActiveSkillIndex type )
	{
		switch( type )
		{
			case LordActiveSkillIndex.Ifrit:					return GetStringAtValue( 12388 );
			case LordActiveSkillIndex.Angel:					return GetStringAtValue( 12389 );
			case LordActiveSkillIndex.Ares:						return GetStringAtValue( 12387 );
			case LordActiveSkillIndex.Athena:					return GetStringAtValue( 12386 );	
			default:											break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Lord skill target kinds by fixed id; other values give empty.
	/// </summary>
	public static string GetString( LordSkillTartgetType type )
	{
		switch( type )
		{
			case LordSkillTartgetType.All:						return GetStringAtValue( 20517 );	
			case LordSkillTartgetType.Enemy_All:				return GetStringAtValue( 20518 );
			case LordSkillTartgetType.Enemy:					return GetStringAtValue( 20519 );
			case LordSkillTartgetType.Party:					return GetStringAtValue( 20520 );
			case LordSkillTartgetType.Party_All:				return GetStringAtValue( 20521 );
			case LordSkillTartgetType.Cell:						return GetStringAtValue( 20528 );
			case LordSkillTartgetType.Cell4:					return GetStringAtValue( 20529 );
			default:											break;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Id blocks of the texts that are keyed by an enum or a number rather than listed one by one:
	/// each text's id is its block plus the key's value, written in hex in the table like every
	/// other id. The blocks lie above the listed ids so no text of them moves.
	/// </summary>
	const int GuildTextIdBase				= 0x30000;
	/// <summary>
	/// Neighboring blocks up to MissionTypeIdBase are 0x1000 (4096) apart, so a key of 4096 or more
	/// reaches the next block: GuildText value 4096 gives 0x31000, the first SpawnEvent id. Worked
	/// case: JobType value 2 gives 0x37000 + 2 = 225282.
	/// </summary>
	const int SpawnEventIdBase				= 0x31000;
	const int GuildBattleIdBase				= 0x32000;
	const int MenuTypeIdBase				= 0x33000;
	const int ShopPopupIdBase				= 0x34000;
	const int TipMessageIdBase				= 0x35000;
	const int GameMessageIdBase				= 0x36000;
	const int JobTypeIdBase					= 0x37000;
	const int DungeonMissionIdBase			= 0x38000;
	const int LanguageIdBase				= 0x39000;
	const int GrowthTypeIdBase				= 0x3A000;
	const int ArtifactNameIdBase			= 0x3B000;
	const int ArtifactExplainIdBase			= 0x3C000;
	const int GrowWayIdBase					= 0x3D000;
	const int TutorialStringIdBase			= 0x3E000;
	const int EquipQualityIdBase			= 0x3F000;
	/// <summary>
	/// The gap from this block to EquipStatNameIdBase is 0x10000 (65536) ids.
	/// </summary>
	const int MissionTypeIdBase				= 0x40000;
	const int EquipStatNameIdBase			= 0x50000;
	const int SecretPotentialIdBase			= 0x51000;
	const int MenuLockIdBase				= 0x52000;
	/// <summary>
	/// Dungeon tips use a much higher block, 0x1000000 (16777216), so dungeon id 5 becomes id
	/// 16777221.
	/// </summary>
	const int DungeonTipIdBase				= 0x1000000;

	/// <summary>
	/// Each one-line lookup adds the enum's integer value to its block and goes through
	/// GetStringAtValue. A missing row gives an empty string, and date-time ids are still
	/// reformatted.
	/// </summary>
	public static string GetGuildText( GuildText type )					{ return GetStringAtValue( GuildTextIdBase + ( int )type ); }
	public static string GetSpawnEventString( SpawnEventMessage type )	{ return GetStringAtValue( SpawnEventIdBase + ( int )type ); }
	public static string GetString( MenuType type )						{ return GetStringAtValue( MenuTypeIdBase + ( int )type ); }
	// The message that a menu is still locked (the dungeon to clear first).
	public static string GetString( MenuLockType type )					{ return GetStringAtValue( MenuLockIdBase + ( int )type ); }
	public static string GetString( ShopPopupMessage type )				{ return GetStringAtValue( ShopPopupIdBase + ( int )type ); }
	public static string GetString( TipMessage type )					{ return GetStringAtValue( TipMessageIdBase + ( int )type ); }
	public static string GetString( GameMessageType type )				{ return GetStringAtValue( GameMessageIdBase + ( int )type ); }
	public static string GetString( JobType type )						{ return GetStringAtValue( JobTypeIdBase + ( int )type ); }
	public static string GetString( DungeonMissionType type )			{ return GetStringAtValue( DungeonMissionIdBase + ( int )type ); }
	/// <summary>
	/// Language names are themselves table texts, so they are shown in the language of the
	/// currently loaded table.
	/// </summary>
	public static string GetString( VALRITOLanguage language )			{ return GetStringAtValue( LanguageIdBase + ( int )language ); }
	public static string GetString( GrowthType type )					{ return GetStringAtValue( GrowthTypeIdBase + ( int )type ); }
	public static string GetString( ExpeditionArtifactType type )		{ return GetStringAtValue( ArtifactNameIdBase + ( int )type ); }
	// The explanation is a format string that receives the artifact's value.
	public static string GetArtifactExplain( ExpeditionArtifactType type )	{ return GetStringAtValue( ArtifactExplainIdBase + ( int )type ); }
	public static string GetGrowWayString( StronWayCotent type )		{ return GetStringAtValue( GrowWayIdBase + ( int )type ); }
	public static string GetTutorialString( TutorialStringType type )	{ return GetStringAtValue( TutorialStringIdBase + ( int )type ); }
	// Mission kinds keep their table numbers (1001, 2001 ...), so their block is wider.
	public static string GetString( MISSIONTYPE type )					{ return GetStringAtValue( MissionTypeIdBase + ( int )type ); }
	// Index is an EquipStatIndex value.
	public static string GetEquipStatName( int index )					{ return GetStringAtValue( EquipStatNameIdBase + index ); }
	// The "not yet revealed" text of a potential slot, by its order on the item.
	public static string GetSecretPotentialString( int order )			{ return GetStringAtValue( SecretPotentialIdBase + order ); }

	// UIText keys whose value is itself the string id.
	public static string GetStringAtValue( UIText id )
	{
		// The cast keeps the numeric value unchanged, so a UIText member reads the row whose id
		// equals that value.
		return GetStringAtValue( ( int )id );
	}

	/// <summary>
	/// An instance method that reads only the static table through the singleton.
	/// </summary>
	public string GuildBattleText( GuildBattleStringMessage type )
	{
		return GetStringAtValue( GuildBattleIdBase + ( int )type );
	}

	/// <summary>
	/// A guild skill's effect text is the description column of its row in the guild skill table.
	/// </summary>
	public string GuildSkillBattleText( int guildSkillId )
	{
		// Takes the first guild skill row whose column 0 has the same text as the id; no row gives
		// empty.
		GuildSkillInfo info = GuildSkillInfoManager.GetDataWithValue( 0, guildSkillId );
		return ( info != null ) ? info.skillDesc : string.Empty;
	}

	/// <summary>
	/// The quality name wrapped in the quality's color tag: [RRGGBB]name[-]. A transcended item
	/// takes the transcend color.
	/// </summary>
	public static string GetEquipQualityStringWithColor( EquipQuality quality, bool isTranscend )
	{
		// Quality names come from their id block, e.g. quality value 3 reads id 0x3F003. The color
		// comes from ResourceManager and is turned into the tag text by
		// DataFunc.ConvertColorToHex.
		string name = GetStringAtValue( EquipQualityIdBase + ( int )quality );
		return string.Format( "[{0}]{1}[-]", DataFunc.ConvertColorToHex( ResourceManager.GetEquipQualityColor( quality, isTranscend ) ), name );
	}

	/// <summary>
	/// A grade shown as its numeral text, as the slot rows of a grade are named.
	/// </summary>
	public static string GetSlotNumberString( int grade )
	{
		// Grades 1 to 10 have numeral texts; any other grade gets NumberToRoma's fallback text.
		return NumberToRoma( grade );
	}

	/// <summary>
	/// A potential's text: the option text of its type (id read from the decimal text of 1300 +
	/// type - 1 as hex, as the option lists build it) formatted with its shown value.
	/// </summary>
	public static string GetPotentialString( PotentialData potential )
	{
		if ( potential == null || potential.type == PotentialType.None )
			return string.Empty;

		// Example: type value 3 gives 1300 + 3 - 1 = 1302, whose text "1302" is passed to
		// DataFunc.ConvertHexU32 to get the row id.
		int id = DataFunc.ConvertHexU32( ( 1300 + ( int )potential.type - 1 ).ToString() );
		// isRound is true here, so the number passed to the format is already rounded to two
		// decimals.
		float value = GetPotentialDisplayValue( potential.statDisplayType, true, potential.value );
		// The value is passed twice, so a text that uses {0} or {1} gets the same number. A
		// missing row formats an empty string into an empty result.
		return string.Format( GetStringAtValue( id ), value, value );
	}

	/// <summary>
	/// The number shown for a stored potential power. Phase1 shows it as stored; Phase2 to Phase4
	/// show a stored fraction as percent, per mille and per ten thousand. isRound rounds the shown
	/// number to two decimals.
	/// </summary>
	public static float GetPotentialDisplayValue( StatDisplayType displayType, bool isRound, float power )
	{
		// Phase1 and any other kind not listed below keep the stored value.
		float value = power;
		switch( displayType )
		{
			// Example: a stored 0.123456 under Phase2 becomes 12.3456, shown as 12.35 when isRound
			// is set. The same value under Phase3 becomes 123.456 and rounds to 123.46.
			case StatDisplayType.Phase2:	value = power * 100f;		break;
			case StatDisplayType.Phase3:	value = power * 1000f;		break;
			case StatDisplayType.Phase4:	value = power * 10000f;		break;
			default:													break;
		}

		// Math.Round works on the value widened to double, and the result is narrowed back to
		// float, so the number returned is the nearest float to the two-decimal result.
		return isRound ? ( float )System.Math.Round( value, 2 ) : value;
	}

	/// <summary>
	/// The loading tip of a dungeon: the row at the tip block plus the dungeon id, empty when the
	/// dungeon has none.
	/// </summary>
	public static string GetStringTipByDungeonID( int dungeonId )
	{
		// Goes through GetStringAtValue, so a dungeon without a tip row yields an empty string.
		return GetStringAtValue( DungeonTipIdBase + dungeonId );
	}

	/// <summary>
	/// One of the general loading tips (see CreateTipDesce), picked at random; empty when the table
	/// has none.
	/// </summary>
	public static string GetStringTipByRandom()
	{
		// Builds the tip list on first use. The list belongs to the singleton, so a language
		// reload starts with a fresh, empty list.
		instance.CreateTipDesce();
		if ( instance.tipDescs.Count == 0 )
			return string.Empty;

		// Unity's integer Random.Range excludes its upper bound, so every index from 0 to Count -
		// 1 can be picked and none past the end.
		return instance.tipDescs[ Random.Range( 0, instance.tipDescs.Count ) ];
	}

	public static string NumberToRoma( int num )
	{
		// Numerals 1 to 10 each have a fixed id; 0, negative numbers and values above 10 all share
		// the text at 20546.
		switch( num )
		{
			case 1:		return GetStringAtValue( 20530 );
			case 2:		return GetStringAtValue( 20531 );
			case 3:		return GetStringAtValue( 20532 );
			case 4:		return GetStringAtValue( 20533 );
			case 5:		return GetStringAtValue( 20534 );
			case 6:		return GetStringAtValue( 20535 );
			case 7:		return GetStringAtValue( 20536 );
			case 8:		return GetStringAtValue( 20537 );
			case 9:		return GetStringAtValue( 20544 );
			case 10:	return GetStringAtValue( 20545 );
			default:	return GetStringAtValue( 20546 );
		}
	}
}
