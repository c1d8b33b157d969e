/*
 * Loads the creature speech table from an asset bundle as a lazily created static singleton and
 * offers lookups by dungeon id, index or any column value. It also routes in-game speech.
 * SetSpeakMonsterListForCurrentDungeon picks the rows for one dungeon and clears the lookup
 * tables. AddData then files each spawned character's rows by condition or tile, and the
 * CheckSpeak methods look those tables up when events happen and show speech bubbles. A
 * language-change event drops and reloads the singleton, and the table can be saved to or restored
 * from an ES2 JSON cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 会話エントリー情報
/// </summary>
public class SpeakMonsterManager : ScriptableObject
{
	/// <summary>
	/// インスタンス
	/// </summary>
	private static SpeakMonsterManager _instance;

	/// <summary>
	/// レベル設定データ
	/// </summary>
	[SerializeField]
	private SpeakMonster[]	_data = new SpeakMonster[0];

	/// <summary>
	/// データ
	/// </summary>
	public SpeakMonster[] data
	{
		get { return this._data; }
	}

	/// <summary>
	/// データテーブルのインスタンス
	/// </summary>
	public static SpeakMonsterManager instance
	{
		// Every read goes through LoadInstance, so the first access triggers the asset-bundle
		// load; if loading fails the property returns null and the next access tries again.
		get { return LoadInstance(); }
	}

	/// <summary>
	/// データテーブルのインスタンスを読み込み
	/// </summary>
	private static SpeakMonsterManager LoadInstance()
	{
		//	実体がなかったら生成
		if ( _instance == null )
		{
			// Tries the table for the configured language first; when that cannot be loaded, the
			// Chinese_CN table is tried instead.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null) {
				// 中国語も取得してみる
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			if( _instance != null ) {
				// Subscribes once per loaded instance, so a language change calls OnUnload, which
				// unsubscribes and reloads.
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}

	private static SpeakMonsterManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Chinese_CN maps to the plain name speakmonster_cn; any other language appends its enum
		// name, so a member named X gives speakmonster_cnX. Both names are looked up under the
		// same datatable_cn bundle path.
		string name = language == VALRITOLanguage.Chinese_CN ? "speakmonster_cn" : "speakmonster_cn" + language.ToString ();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name);
		return ResourceManager.LoadResourceFromAssetBundle<SpeakMonsterManager>(path, name);
	}

	/// <summary>
	/// データを取得
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static SpeakMonster GetData(int id)
	{
		// Returns the first row whose dgId equals id, which is a row of that dungeon, not a row
		// keyed by creature; null when nothing matches.
		foreach ( SpeakMonster data in SpeakMonsterManager.instance.data )
		{
      if ( data.dgId == id ) {
        return data;
      }
		}
		return null;
	}

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpeakMonster GetDataAtIndex(int index)
	{
		// Out-of-range indexes, negatives included, give null instead of throwing.
		if ( 0 <= index && index < SpeakMonsterManager.instance.data.Length ) {
      return SpeakMonsterManager.instance.data[index];
    }
    return null;
  }

	/// <summary>
	/// データを取得
	/// </summary>
	public static SpeakMonster GetDataWithValue(int fieldNo, object value)
	{
		// Compares string forms, so the boxed type of value doesn't matter: a byte condition 3
		// from GetValueAtIndex(iCondition) matches an int 3 because both print as 3. The first
		// matching row wins.
		foreach ( SpeakMonster data in SpeakMonsterManager.instance.data )
		{
      var val = data.GetValueAtIndex(fieldNo);
			if( val.ToString() == value.ToString() ){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// 指定したフィールド番号、フィールド値のインデックスを返します
	/// </summary>
	/// <returns>The index.</returns>
	/// <param name="fieldNo">Field no.</param>
	/// <param name="value">Value.</param>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SpeakMonster[] data = SpeakMonsterManager.instance.data;

		for ( int i = 0; i < data.Length; ++i ) {

			// Null rows are skipped so the scan continues past them; -1 means no row matched.
			if ( data[i] == null ) continue;

			var val = data[i].GetValueAtIndex(fieldNo);
			if ( val.ToString() == value.ToString() ) {
				return i;
			}
		}
		return -1;
	}



	/// <summary>
	/// アンロード
	/// </summary>
	void OnUnload()
	{
		if (_instance != null) {
			// Unsubscribes before clearing the static so the old instance stops reacting to later
			// language changes.
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			// Frees the previous table's assets now that the static no longer references it.
			Resources.UnloadUnusedAssets();
		}
		// Reloads at once with the language now set in GameConfig, which also subscribes the new
		// instance.
		LoadInstance ();
	}

	/// <summary>
	/// データをキャッシュとして保存
	/// </summary>
	public void SaveDataCache() {
		// The whole row array is serialised to JSON and stored under one fixed key, so each save
		// overwrites the previous cache.
		var json = UtilFunc.JsonSerialize(_data);

		//	ファイル名を取得
		string key = GetCacheFileName();

		//	データベースに保存
		ES2.Save (json, key);
	}

	/// <summary>
	/// データをキャッシュから読み込み
	/// </summary>
	public void LoadDataCache() {

		//	ファイル名を取得
		string key = GetCacheFileName();

		//	キーが存在しない
		if ( !ES2.Exists(key) ) {
			// Without a cached entry, _data keeps what the asset provided.
			return;
		}

		//	ファイルの取得
		var json = ES2.Load<string>(key);

		// Replaces the entire array; cached rows are not merged with the loaded ones.
		_data = UtilFunc.JsonDeserialize<SpeakMonster[]>(json);
	}

	/// <summary>
	/// キャッシュは存在するか
	/// </summary>
	/// <returns>The have data cache.</returns>
	public bool IsHaveDataCache()
	{
		//	ファイル名を取得
		string key = GetCacheFileName();

		return ES2.Exists(key);
	}

	/// <summary>
	/// キャッシュファイル名を取得
	/// </summary>
	/// <returns>The cache file name.</returns>
	string GetCacheFileName() {
		// The key is the same whichever language the table was loaded in.
		string cachename = "SpeakMonster_CN";
		return cachename;
	}





	/// <summary>
	/// Values are the byte codes stored in SpeakMonster.condition. Codes 1 to 5 are spoken by
	/// characters other than the one the event is about, and 6 to 10 and 255 by the character
	/// itself. Any other code matches no case in SetMonsterList, so that row is ignored.
	/// </summary>
	public enum SpeakCondition {
		MonsterHit = 1,
		PlayerHit = 2,
		PlayerDie = 3,
		MonsterDie = 4,
		TileOn = 5,

		TargetedSelf = 6,
		AttackSelf = 7,
		HitSelf = 8,
		DieSelf = 9,
		TileOnSelf = 10,

		AllWays = 255,
	}

	/// <summary>
	/// Pairs a speech row with the spawned character that will say it, since one row can apply to
	/// several spawned creatures with the same id.
	/// </summary>
	struct SpeakMonsterInfo 
	{
		public SpeakMonster data;
		public Character character;
	}

	//	クリーチャー発言リスト
	List<SpeakMonster> speakMonsterListForCurrentDungeon = new List<SpeakMonster>();
	/// <summary>
	/// Maps each of conditions 1 to 4 to its speakers; SetMonsterList fills it and ShowSpeak reads
	/// it.
	/// </summary>
	Dictionary<SpeakCondition,List<SpeakMonsterInfo>> speakMonsterDictionary = new Dictionary<SpeakCondition, List<SpeakMonsterInfo>>();
  /// <summary>
  /// Tile name to speakers for TileOn rows; a row with five tiles is listed under each of the five
  /// keys.
  /// </summary>
  Dictionary<string,List<SpeakMonsterInfo>> speakMonsterDictionaryForTileOn = new Dictionary<string, List<SpeakMonsterInfo>>();

  /// <summary>
  /// Self conditions map each character to one row; Dictionary.Add throws if a character gets a
  /// second row for the same condition.
  /// </summary>
  Dictionary<SpeakCondition,Dictionary<Character,SpeakMonster>> speakMonsterSelfDictionary = new Dictionary<SpeakCondition, Dictionary<Character, SpeakMonster>>();
  /// <summary>
  /// Tile name to entries for TileOnSelf rows; CheckSpeakWhenTileOnSelf lets only the entry's own
  /// character speak.
  /// </summary>
  Dictionary<string,List<SpeakMonsterInfo>> speakMonsterDictionaryForTileOnSelf = new Dictionary<string, List<SpeakMonsterInfo>>();

  /// <summary>
  /// 敵を撃ったプレイヤー発言チェック
  /// </summary>
  /// <param name="attackerPlayer"></param>
  /// <param name="hitMonster"></param>
  public void CheckSpeakWhenHitOtherMonster(Character attackerPlayer,Character hitMonster) {
		// The hit monster is passed as the excluded self and the attacking player as the excluded
		// attacker, so only other characters registered for MonsterHit speak.
		ShowSpeak (SpeakCondition.MonsterHit, hitMonster, attackerPlayer);
	}

	/// <summary>
	/// プレイヤーを撃ったモンスター発言チェック
	/// </summary>
	/// <param name="attackerMonster"></param>
	/// <param name="hitPlayer"></param>
	public void CheckSpeakWhenHitOtherPlayer (Character attackerMonster,Character hitPlayer) {
		ShowSpeak (SpeakCondition.PlayerHit, hitPlayer, attackerMonster);
	}

	/// <summary>
	/// プレイヤーが死んだ時の発言チェック
	/// </summary>
	/// <param name="diedPlayer"></param>
	public void CheckSpeakWhenDieOhterPlayer(Character diedPlayer){
		// There is no attacker here, so every registered speaker except the dead player is
		// eligible.
		ShowSpeak (SpeakCondition.PlayerDie, diedPlayer);
	}

	/// <summary>
	/// モンスターが死んだ時の発言チェック
	/// </summary>
	/// <param name="diedMonster"></param>
	public void CheckSpeakWhenDieOtherMonster(Character diedMonster){
		ShowSpeak (SpeakCondition.MonsterDie, diedMonster);
	}

	/// <summary>
	/// 発言を表示する
	/// </summary>
	/// <param name="condition"></param>
	/// <param name="characterSelf"></param>
	/// <param name="attacker"></param>
	void ShowSpeak (SpeakCondition condition, Character characterSelf, Character attacker = null){

		//条件に設定されていなかったら処理しない
		if (!speakMonsterDictionary.ContainsKey (condition)) {
			return;
		}

    //条件のリスト
		var speakMonsterInfoList = speakMonsterDictionary [condition];

    // Each eligible entry gets its own new speech bubble, so several characters can speak for one
    // event.
    for(int i = 0; i < speakMonsterInfoList.Count; i++)
    {
      var speakMonsterInfo = speakMonsterInfoList [i];
      var speakMonster = speakMonsterInfo.data;

      //	スケジュールタグの指定があるか
      if ( Global.IsValidValue(speakMonster.tag) &&
        GameStage.instance.currentMember != null &&
        !GameStage.instance.currentMember.Destroyed &&
        !GameStage.instance.currentMember.gametag.IsEqualTagName(speakMonster.tag.ToString())
      ) {
        // A tagged row is skipped when the current member exists, is not destroyed and carries a
        // different tag; with no current member the tag is ignored.
        continue;
      }

      // A missing, destroyed or dropped-out speaker ends the whole loop here, so entries after it
      // are not shown for this event.
      if(speakMonsterInfo.character == null || speakMonsterInfo.character.Destroyed)
        return;

      if(speakMonsterInfo.character.DropOut)
        return;

      Character character = speakMonsterInfo.character;

      // The character the event happened to, and the attacker, do not comment on themselves.
      if(characterSelf == character) {
        continue;
      }
      
      if(attacker != null && attacker == character) {
        continue;
      }

      character.assets.speechBubbleGUI = SpeechBubble.CreateSpeechBubble(character, true);
      // A failed bubble creation stops the loop rather than moving to the next speaker.
      if(character.assets.speechBubbleGUI == null)
        return;
      
      character.assets.speechBubbleGUI.ShowSpeech(speakMonster.speak, speakMonster.time);
    }
	}

  /// <summary>
  /// 座標オン時の発言チェック
  /// </summary>
  /// <param name="tile"></param>
  /// <param name="characterSelf"></param>
  public void CheckSpeakWhenTileOnOther(GameMapTile tile, Character characterSelf){

    //タイルの名前作成
    string tileName = GameMapTile.MakeTileName (tile.indexY, tile.indexZ, tile.indexX );

		//条件に設定されていなかったら処理しない
		if (!speakMonsterDictionaryForTileOn.ContainsKey (tileName)) {
			return;
		}

		//条件のリスト
		var speakMonsterInfoList = speakMonsterDictionaryForTileOn [tileName];

		// Keys are built by MakeTileName from indexY, indexZ, indexX in that order, so the tile1
		// to tile5 strings in the table must use the same form to match.
		for (int i = 0; i < speakMonsterInfoList.Count; i++) {
			var speakMonsterInfo = speakMonsterInfoList [i];
			var speakMonster = speakMonsterInfo.data;

			//	スケジュールタグの指定があるか
			if ( Global.IsValidValue(speakMonster.tag) &&
				GameStage.instance.currentMember != null &&
				!GameStage.instance.currentMember.Destroyed &&
				!GameStage.instance.currentMember.gametag.IsEqualTagName(speakMonster.tag.ToString())
			) {
				continue;
			}

			if(speakMonsterInfo.character== null || speakMonsterInfo.character.Destroyed)
				return;

			if(speakMonsterInfo.character.DropOut)
				return;

			Character character = speakMonsterInfo.character;

			// Only the character on the tile is excluded; this event has no attacker.
			if(characterSelf == character) {
				continue;
			}

			character.assets.speechBubbleGUI = SpeechBubble.CreateSpeechBubble(character, true);
			if(character.assets.speechBubbleGUI == null)
				return;

			character.assets.speechBubbleGUI.ShowSpeech(speakMonster.speak, speakMonster.time);
		}
  }

  //***** ここから敵専用 *****//

  /// <summary>
  /// ターゲットした時の発言チェック
  /// </summary>
  /// <param name="target"></param>
  public void CheckSpeakWhenTargetSelf (Character target) {
    // The passed character is both the lookup key and the speaker.
    ShowSpeakSelf(SpeakCondition.TargetedSelf, target);
  }

  /// <summary>
  /// 攻撃した時の発言チェック
  /// </summary>
  /// <param name="attacker"></param>
  public void CheckSpeakWhenAttackSelf (Character attacker) {
    ShowSpeakSelf(SpeakCondition.AttackSelf, attacker);
  }

  /// <summary>
  /// 攻撃を受けた時の発言チェック
  /// </summary>
  /// <param name="target"></param>
  public void CheckSpeakWhenHitSelf (Character target) {
    ShowSpeakSelf(SpeakCondition.HitSelf, target);
  }

  /// <summary>
  /// インスタンスが死んだ時の発言チェック
  /// </summary>
  /// <param name="owner"></param>
  public void CheckSpeakWhenDieSelf(Character owner){
    ShowSpeakSelf(SpeakCondition.DieSelf, owner);
  }

  /// <summary>
  /// 何もしていない時にも喋るチェック
  /// </summary>
  /// <param name="owner"></param>
  public void CheckAwalysSpeakSelf(Character owner){
    ShowSpeakSelf(SpeakCondition.AllWays, owner);
  }

  /// <summary>
  /// 発言を表示する
  /// </summary>
  /// <param name="condition"></param>
  /// <param name="character"></param>
  void ShowSpeakSelf (SpeakCondition condition, Character character) {

    //条件に設定されていなかったら処理しない
    if(!speakMonsterSelfDictionary.ContainsKey(condition)) {
      return;
    }

    // Checked before the per-character lookup so a destroyed or dropped-out character never
    // speaks.
    if(character == null || character.Destroyed)
      return;

    if(character.DropOut)
      return;

    //条件のリスト
    var speakDictionaryBIC = speakMonsterSelfDictionary[condition];

    // A character with no row for this condition says nothing.
    if(speakDictionaryBIC.ContainsKey(character)) {
    
      var speakMonster = speakDictionaryBIC[character];

      //	スケジュールタグの指定があるか
      if( Global.IsValidValue(speakMonster.tag) &&
        GameStage.instance.currentMember != null &&
        !GameStage.instance.currentMember.Destroyed &&
        !GameStage.instance.currentMember.gametag.IsEqualTagName(speakMonster.tag.ToString())
      ) {
      
        // A tag mismatch ends the call, since each character has only one row per condition.
        return;
      }

      if(character == null || character.Destroyed)
        return;

      if(character.DropOut)
        return;

      Character spawnCharacter = character;

      //死亡時のみめり込まないようにする
      if(condition == SpeakCondition.DieSelf)
      {
        // DieSelf creates the bubble with false; every other self condition passes true.
        spawnCharacter.assets.speechBubbleGUI = SpeechBubble.CreateSpeechBubble(spawnCharacter, false);
      }else{
        spawnCharacter.assets.speechBubbleGUI = SpeechBubble.CreateSpeechBubble(spawnCharacter, true);
      }

      if(spawnCharacter.assets.speechBubbleGUI == null)
        return;
      
      spawnCharacter.assets.speechBubbleGUI.ShowSpeech(speakMonster.speak, speakMonster.time);
    }
  }

  /// <summary>
  /// 座標オン時の発言チェック
  /// </summary>
  /// <param name="tile"></param>
  /// <param name="owner"></param>
  public void CheckSpeakWhenTileOnSelf(GameMapTile tile, Character owner){

    //タイルの名前作成
    string tileName = GameMapTile.MakeTileName (tile.indexY, tile.indexZ, tile.indexX );

    //条件に設定されていなかったら処理しない
    if (!speakMonsterDictionaryForTileOnSelf.ContainsKey (tileName)) {
      return;
    }

    //条件のリスト
    var speakMonsterInfoList = speakMonsterDictionaryForTileOnSelf [tileName];

    for (int i = 0; i < speakMonsterInfoList.Count; i++) {
      var speakMonsterInfo = speakMonsterInfoList [i];
      var speakMonster = speakMonsterInfo.data;

      //	スケジュールタグの指定があるか
      if ( Global.IsValidValue(speakMonster.tag) &&
        GameStage.instance.currentMember != null &&
        !GameStage.instance.currentMember.Destroyed &&
        !GameStage.instance.currentMember.gametag.IsEqualTagName(speakMonster.tag.ToString())
      ) {
        // Unlike CheckSpeakWhenTileOnOther, a tag mismatch returns and ends the scan instead of
        // moving to the next entry.
        return;
      }

      if(speakMonsterInfo.character == null || speakMonsterInfo.character.Destroyed)
        return;

      if(speakMonsterInfo.character.DropOut)
        return;

      // Entries for other characters registered on the same tile are passed over, so only owner
      // speaks.
      if(owner != speakMonsterInfo.character)
        continue;

      Character character = speakMonsterInfo.character;

      character.assets.speechBubbleGUI = SpeechBubble.CreateSpeechBubble(character, true);
      if(character.assets.speechBubbleGUI == null)
        return;

      character.assets.speechBubbleGUI.ShowSpeech(speakMonster.speak, speakMonster.time);
    }
  }

  /// <summary>
  /// ステージに沸くモンスター発言リストを作る
  /// </summary>
  /// <param name="id"></param>
	public void SetSpeakMonsterListForCurrentDungeon(int id)
	{
		// Must run before AddData for the spawned characters, because AddData reads this list;
		// clearing the four lookups here drops the speakers of the previous dungeon.
		speakMonsterListForCurrentDungeon.Clear();
		
		foreach ( SpeakMonster data in SpeakMonsterManager.instance.data )
		{
			if ( data.dgId == id ) {
				speakMonsterListForCurrentDungeon.Add(data);
			}
		}

    speakMonsterDictionary.Clear();
    speakMonsterDictionaryForTileOn.Clear();

    speakMonsterSelfDictionary.Clear();
    speakMonsterDictionaryForTileOnSelf.Clear();
  }

  /// <summary>
  /// ステージでモンスターが沸いた時にIDからやる発言を判断して辞書を作る
  /// </summary>
  /// <param name="character"></param>
  public void AddData(Character character) {
  
    for(int i=0; i < speakMonsterListForCurrentDungeon.Count; i++)
    {
      var speakMonster = speakMonsterListForCurrentDungeon[i];
      
      if(speakMonster == null)
        continue;

      // Every row whose creature equals the spawned character's data id is registered, so one
      // creature can have several lines under different conditions.
      if(character.data.id == speakMonster.creature)
      {
         SetMonsterList(speakMonster,character);
      }
    }
  }

  void SetMonsterList(SpeakMonster speakMonster, Character character) {
    // The raw byte is cast without a range check; for example, 5 becomes TileOn and 255 becomes
    // AllWays.
    SpeakCondition condition = (SpeakCondition)speakMonster.condition;

    switch(condition)
    {
      case SpeakCondition.MonsterHit:
      case SpeakCondition.PlayerHit:
      case SpeakCondition.PlayerDie:
      case SpeakCondition.MonsterDie:
        SpeakMonsterInfo speakMonsterInfo;
        speakMonsterInfo = new SpeakMonsterInfo();
        speakMonsterInfo.data = speakMonster;
        speakMonsterInfo.character = character;

        if(!speakMonsterDictionary.ContainsKey(condition)){
          speakMonsterDictionary.Add(condition,new List<SpeakMonsterInfo>());
        }
        
        speakMonsterDictionary[condition].Add(speakMonsterInfo);
        break;
      case SpeakCondition.TileOn:

        //発言情報を作ります
        SpeakMonsterInfo tileSpeakMonsterInfo;
        // One entry is shared by all five tile keys of the row.
        tileSpeakMonsterInfo = new SpeakMonsterInfo();
        tileSpeakMonsterInfo.data = speakMonster;
        tileSpeakMonsterInfo.character = character;

        SetMonsterDictionaryForTileWithTileName (tileSpeakMonsterInfo, speakMonster.tile1);
        SetMonsterDictionaryForTileWithTileName (tileSpeakMonsterInfo, speakMonster.tile2);
        SetMonsterDictionaryForTileWithTileName (tileSpeakMonsterInfo, speakMonster.tile3);
        SetMonsterDictionaryForTileWithTileName (tileSpeakMonsterInfo, speakMonster.tile4);
        SetMonsterDictionaryForTileWithTileName (tileSpeakMonsterInfo, speakMonster.tile5);
        break;

      //***** ここから敵専用 *****//
      case SpeakCondition.TargetedSelf:
      case SpeakCondition.AttackSelf:
      case SpeakCondition.HitSelf:
      case SpeakCondition.DieSelf:
      case SpeakCondition.AllWays:

        if(!speakMonsterSelfDictionary.ContainsKey(condition)){
          speakMonsterSelfDictionary.Add(condition,new Dictionary<Character, SpeakMonster>());
        }
        
        // Calling AddData twice for one character throws here for self conditions, while the
        // list-based conditions just get a duplicate entry.
        speakMonsterSelfDictionary[condition].Add(character,speakMonster);
        break;
      case SpeakCondition.TileOnSelf:

        //発言情報を作ります
        SpeakMonsterInfo tileSelfSpeakMonsterInfo;
        tileSelfSpeakMonsterInfo = new SpeakMonsterInfo();
        tileSelfSpeakMonsterInfo.data = speakMonster;
        tileSelfSpeakMonsterInfo.character = character;

        SetMonsterDictionaryForTileSelfWithTileName(tileSelfSpeakMonsterInfo, speakMonster.tile1);
        SetMonsterDictionaryForTileSelfWithTileName(tileSelfSpeakMonsterInfo, speakMonster.tile2);
        SetMonsterDictionaryForTileSelfWithTileName(tileSelfSpeakMonsterInfo, speakMonster.tile3);
        SetMonsterDictionaryForTileSelfWithTileName(tileSelfSpeakMonsterInfo, speakMonster.tile4);
        SetMonsterDictionaryForTileSelfWithTileName(tileSelfSpeakMonsterInfo, speakMonster.tile5);
        break;
    }
  }

  void SetMonsterDictionaryForTileSelfWithTileName(SpeakMonsterInfo speakMonsterInfo,string tileKey) {
    
    // The list for a tile key is created the first time that key is used.
    if(!speakMonsterDictionaryForTileOnSelf.ContainsKey(tileKey)){
      speakMonsterDictionaryForTileOnSelf.Add(tileKey,new List<SpeakMonsterInfo>());
    }

    speakMonsterDictionaryForTileOnSelf[tileKey].Add(speakMonsterInfo);
  }

  void SetMonsterDictionaryForTileWithTileName(SpeakMonsterInfo speakMonsterInfo,string tileKey) {

    if(!speakMonsterDictionaryForTileOn.ContainsKey(tileKey)){
      speakMonsterDictionaryForTileOn.Add(tileKey,new List<SpeakMonsterInfo>());
    }

    speakMonsterDictionaryForTileOn[tileKey].Add(speakMonsterInfo);
  }
}
