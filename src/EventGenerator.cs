/*
 * A process-wide event hub: game systems call one of its raise methods, and every handler
 * subscribed to the matching event runs at once, on the caller's thread, in the order the handlers
 * were added, with the arguments forwarded unchanged. The delegate types fix each event's
 * parameter list. The event fields hold the subscriber lists and are the only state. One shared
 * object, built when the type is first initialized, is reached through instance. Each raise method
 * checks its event for null first, because an event with no subscribers is null. A few Remove
 * methods drop every handler of chosen events at once, and the bool-returning raise methods report
 * a handler's answer, or false when nobody listens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The events are field-like, so code outside this class can only add or remove handlers; raising
/// or clearing them must go through the methods here, which is why nearly every event has a
/// matching raise method. A subscribed instance method keeps its target object reachable from the
/// static instance until the handler is removed.
/// </summary>
public class EventGenerator
{
    /// <summary>
    /// Each delegate type fixes the argument list one event sends to its handlers. Changing a
    /// signature breaks every subscriber method and every raise method that uses that type, so both
    /// sides must change together.
    /// </summary>
    public delegate void DelegateUpdateLanguage();
    /// <summary>
    /// Raised by UpdateLordInfo, which sends LordFlagParameter.None when the caller passes only a
    /// flag.
    /// </summary>
    public delegate void DelegateLordInfo(LordFlag flag, LordFlagParameter parameter);
    public delegate void DelegateUpdateAttackTeam();
    public delegate void DelegateUpdateAttackTeamSave(AttackTeamSaveKind kind);
    public delegate void DelegateMasteryController(LordSkillMsteryEventType type);
    /// <summary>
    /// The long payload arrives as 0 when UpdateMail is called with only the event type.
    /// </summary>
    public delegate void DelegateMail(MailEventType eventType, long param1);
    public delegate void DelegateNormalStartGameCompleted();
    /// <summary>
    /// The error code arrives as ErrorCodes.NONE when UpdatePVPNetwork is called without one, so
    /// handlers can test for NONE to tell success reports from failures.
    /// </summary>
    public delegate void DelegatePVPNetwork(PVPNetworkEventType eventType, ErrorCodes errorCode);
    public delegate void DelegateArcadeNetwork(ArcadeNetworkEventType eventType, ErrorCodes errorCode);
    public delegate void DelegateArcadeCheckTime();
    public delegate void DelegateArcadeStartGameCompleted();
    public delegate void DelegateArcadeSpawnCompleted();
    public delegate void DelegatePVPCheckTime();
    public delegate void DelegatePVPStartGameCompleted();
    public delegate void DelegatePVPPopupGUIClosed(WindowType pvpPopupType);
    public delegate void DelegateAchievementReward(int managedAchievementId);
    public delegate void DelegateAchievementNetwork(AchievementNetworkEventType eventType, ErrorCodes errorCode);
    public delegate void DelegateGuideQuestSubReward(int guideQuestSubId);
    public delegate void DelegateHideGuideQuestUI();
    public delegate void DelegateShowGuideQuestSubClearUI(GuideQuestSubClearType clearType, bool checkDefferedResult);
    public delegate void DelegateGuideQuestSubClear(int guideQuestSubId);
    public delegate void DelegateLordParameta(LordFlag flag);
    public delegate void DelegateLordEvent(LordEventType eventType, int param);
    /// <summary>
    /// Raised by UpdateInventoryCreature, which supplies -1 for the ID and true for the flag when
    /// the caller omits them.
    /// </summary>
    public delegate void DelegateCreatureInventory(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess); //암시장, 기사단 등에서 구입후 //인벤안에서 진화및 상속 레벨업 강화 사용해서 소모시 //전투 종료 후 강화 재료로 사용해서 소모된 경우에 호출, 전체 업데이트 일 경우에는 instanceID와 -1
    public delegate void DelegatePotentialRestore(PotentialRestoreResultType resultType);//인연 복원후 결과창이 완료되면 호출된다.
    public delegate void DelegateMonsterInventory(MonsterInventoryEventType invenEvent);
    /// <summary>
    /// Both lists can arrive as null, because UpdateMultipleEquipInventory defaults each to null;
    /// handlers must check both before iterating. The lists are passed by reference, so a handler
    /// that edits one changes the caller's list too.
    /// </summary>
    public delegate void DelegateMultipleEquipInventory(MultipleEquipInventoryEventType invenEvent, List<long> equipInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs); // 여러개의 장비에 대해서 이벤트 호출 할 경우
    public delegate void DelegateMultipleRuneInventory(MultipleRuneInventoryEventType invenEvent, List<long> equipInstanceIDs, bool isSuccess, List<long> creatureInstanceIDs); // 여러개의 룬에 대해서 이벤트 호출 할 경우
    public delegate void DelegateEquipInventory(EquipInventoryEventType invenEvent, long equipInstanceID, bool isSuccess, long creatureInstanceID);
    public delegate void DelegateRuneInventory(RuneInventoryEventType invenEvent, long runeInstanceID, bool isSuccess, long creatureInstanceID);
    public delegate void DlegateTutorialEquipExtractedPopup();
    /// <summary>
    /// Defaults declared on a delegate type apply only when the delegate is invoked with those
    /// arguments left out. The raise methods below always pass every argument explicitly, so their
    /// own defaults are the ones that take effect.
    /// </summary>
    public delegate void DelegateItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem = null);
    public delegate void DelegateEquipGoodsGet(EquipGoodsGetType invenEvent, long instanceID, int shopDataID = -1);
    public delegate void DelegateSoulGear(SoulGearEvent soulStoneEvent, int tableID = -1, long InstanceID = -1);
    public delegate void DelegateRebirthMaxAlram(int heroDataID);
    public delegate void DelegateDungeonClearAlram(DungeonType type);
    /// <summary>
    /// Both the old and the new level are sent, so a handler can work out the change itself: before
    /// 10 and after 13 means three levels were gained in one step.
    /// </summary>
    public delegate void DelegateCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel, int creatureGrade);
    public delegate void DelegateOnTimeEvent();
    public delegate void DelegateLordLevelupAlarm(int afterLevel);
    public delegate void DelegateCostume(CostumeEvent costumeEvent, int costumeID = -1, long costumeInstanceID = -1, long creatureInstanceID = -1);
    public delegate void DelegateSmallInventory(SmallInventoryType inventoryType, long instanceID, long instanceID2, bool select);
    public delegate void DelegateFriend(FriendEventType friendEventType, long instanceID);
    public delegate void DelegateEndComposeDirect(ComposeTypes type);
    public delegate void DelegatePotentialPopupEventType(PotentialPopupEventType type);
    public delegate void DelegateGameScene(GameSceneEvent gameSceneEvent);
    public delegate void DelegateGUIPrefabsUpdate(GUIPrefabType guiType, GUIPrefabUpdateCMDType cmdType);
    public delegate void DelegateSubScenario(SubScenarioEvent subScenarioEvent, int subScenarioID);
    public delegate void DelegateUpdateExpedition(ExpeditionEvent expeditionEvent, long param);
    public delegate void DelegateUpdateSetGuildRaidMercenary(long param);
    public delegate void DelegateUpdateGetGuildRaidMercenary();
    public delegate void DelegateUpdateScoreTable(ScoreTableType scoreTableEvent, int score);
    public delegate void DelegateUpdateDungeonClear(int dungeonID, bool isFirstClear);
    public delegate void DelegateUpdateDungeonResultReward(DungeonResultRewardType dungeonResultRewardEvent);
    public delegate void DelegateDungeonEvent(DungeonEvent eungeonEvent);
    public delegate void DelegateAracadeDungeonEvent(ArcadeDungeonEvent dungeonEvent, bool isShowAlram);
    public delegate void DelegateInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram);
    public delegate void DelegateTOGDungeonEvent(TOGDungeonEvent dungeonEvent, bool isShowAlram);
    public delegate void DelegateGameDirection(GameDirectionEvent directionEvent, int param);
    public delegate void DelegateGUI(GUIEventType guiEvent, WindowType windowType);
    public delegate void DelegateAttackTeamBack(AttackTeamTransferMenuType eventType);
    public delegate void DelegateMonsterInventoryBack(MonsterInventoryTransferMenuType eventType);
    public delegate void DelegateFriendBack(FriendMenuTransferType transferType);
    public delegate void DelegateHeroInfoMenuBack(HeroInfoMenuTrasnferType transferType);
    public delegate void DelegateEquipmentMenuMenuBack(EquipmentMenuTransferType transferType);
    public delegate void DelegateMenuNotify(MenuNotifyType type, bool isNew);
    public delegate void DeleNeibieLevelUpPackageMenuNotify();
    public delegate void DelegateSellShopItem();
    public delegate void DelegateShopBuyReadyComplete(int shopID, Result_SHOP_BUY buyResult);
    public delegate void DelegateShopBuyComplete(int shopID, Result_SHOP_BUY buyResult);
    public delegate void DelegateShopOpenComplete();
    public delegate void DelegateShopEvent(ShopEvent shopEvent, int shopID, int itemID);
    public delegate void DelegateContentsShopHandler(ContentsShopEvent contentsShopEvent, int shopID, int itemID);
    public delegate void DelegateContentsShopBuyAllHandler(ContentsShopEvent contentsShopEvent, List<int> shopIDList);
    public delegate void DelegateLaboratoryOpenComplete();//실험실 데이터가 요청이후 이벤트 선언
    public delegate void DelegatePurchaseRestorationEvent(PurchaseRestorationEvent restorationEvent);
    /// <summary>
    /// The timestamp is nullable and arrives as null whenever UpdateChattingAdd is called without
    /// one, so handlers must check it before use.
    /// </summary>
    public delegate void DelegateChattingAdd(string chat, ChatTabType roomType, bool ignoreAlram, System.DateTime? dateTime);
    public delegate void DelegateChattingChanelChange(ChatTabType type);
    public delegate void DelegateChattingJoinWhenGuildJoin();
    public delegate void DelegateChattingGuildNewAlram(bool isNew);
    public delegate void DelegateBoardNetwork(BoardNetworkEventType eventType, ErrorCodes errorCode);
    /// <summary>
    /// Cleared together with the tag event by RemoveBattleEvents.
    /// </summary>
    public delegate void DelegateTriggerRegisterCharacter(StageObjectType objType, Character chr);
    public delegate void DelegateUseInvenItemEvent(ItemInfo itemInfo);
    public delegate void DelegateTagEvent(TagEventType tagEventType);
    public delegate void DelegateStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType);
    public delegate void DelegateDimensionBreakNetwork(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode);
    public delegate void DelegateDimensionBreakStartGameCompleted();
    public delegate void DelegateDimensionBreakMatchingPPRefresh();
    public delegate void DelegateDimensionBreakDirectionPopupCompleted();
    public delegate void DelegateDimensionBreakRouteDirection();
    public delegate void DelegateTutorialEvent(TutorialEvent tutorialEvent, long instanceID = -1);
    public delegate void DelegateTutorialFinish(TutorialCompletedType completedType, bool isSkip);
    public delegate void DelegateUpdateDailyData();  //하루가 지나거나 이외게 일일 데이터를 업데이트 해야 할때 호출된다.
    public delegate void DelegateUpdateEquipmentDictionary();
    public delegate void DelegateUpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType);
    public delegate void DelegateGameAgreement(GameAgreementEvent agreementEvent);
    public delegate void DelegatePostAttendanceEvent();
    public delegate void DelegateShowStrongWayPopup();
    public delegate void DelegateCangeEventCoin(CoinEventStateType stateType);
    public delegate void DelegateGuildJoinEvent(GuildEventType eventType);
    public delegate void DelegateGuildDenyEvent(long index, GuildEventType eventType);
    public delegate void DelegateGuildOpenEvent();
    public delegate void DelegateRequstErrorProcess(ErrorCodes errcode);
    public delegate void DelegateGuildOpneLobby(GuildUserType usertype);
    public delegate void DelegateGuildOpenTab(GuildNoMemberTabType tabtype);
    public delegate void DelegateJoinMenuRecommendGuild();
    public delegate void DelegateGuildDenyRequestMember();
    public delegate void DelegateGuildMasterRequestMember(GuildManageType managetype);
    public delegate void DelegateTakeoverName(string mastername, string membername, long lordid);
    public delegate void DelegateRequstMemberList();
    public delegate void DelegateGuilInviteMemberList();
    public delegate void DelegateReleaseMember();
    public delegate void DelegateLeave();
    /// <summary>
    /// The notice kind travels as a raw byte rather than an enum, so handlers must agree with
    /// callers on what each value means.
    /// </summary>
    public delegate void DelegateChangeGuildNoticeIntro(byte type,string notice);
    public delegate void DelegateChangeGuildMark(EditGuildMarkType type, string data);
    public delegate void DelegateCompleteChangeMark(string[] data);
    public delegate void DelegateCompleteChangeName(string data);
    public delegate void DelegateSelectMarkItem(SpriteOnOff button);
    /// <summary>
    /// For a delegate that returns a value, invoking a list of several handlers runs them all but
    /// yields only the last handler's result; earlier results are discarded.
    /// </summary>
    public delegate bool DelegateGuildFriendVisitGuild();
    public delegate void DelegateGuildLobbyCloseEvent();
    public delegate bool DelegateGuildLobbyCloseVisitWindow();
    public delegate void DelegateMainLobbyCloseGuildButtonEvent();
    public delegate void DelegateGuildAttedanceNewmarkEvent(int count);
    public delegate void DelegateGetGuildAttedanceRewardEvent();
    public delegate void DelegateGuildAttedanceEvent();
    public delegate void DelegateGuildRewardAttendanceOnLobbyEvent();
    public delegate void DelegateGuildLobbyDirectingEvent();
    public delegate void DelegatePostAfterReqGuildInfo();
    public delegate void DelegateGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData);
    public delegate void DelegateGuildNewMark(List<GuildMember> reqmember);
    public delegate void DelegatetAttendaceRewradUpdateEvent();
    public delegate void DelegateCheckCompletedAttendanceEvent();
    public delegate void DelegateRequstInviteNewmark(bool IsShow);
    /// <summary>
    /// Returns bool so the caller learns whether a handler accepted the tile;
    /// UpdateTouchTileSpawnEvent turns "no subscriber" into false.
    /// </summary>
    public delegate bool DelegateTouchTileSpawnEvent(GameMapTile tile);
    public delegate bool DelegateAutoPlacementSpawn(int index, InventoryCreatureData spawndata);
    public delegate bool DelegateTouchPairSpawnEvent(int Pairindex, int Target);
    public delegate void DelegateUpdateGuildRaidSpawnEvent(int count);
    public delegate void DelegateWaveCompletionHandler(int count);
    public delegate void DelegateRepeatPlay(RepeatPlayEvent repeatPlayEvent);
    /// <summary>
    /// Raised through the UpdateEquipExtractPopup overload that takes a LimitCountEvent; limitID
    /// arrives as -1 when omitted.
    /// </summary>
    public delegate void DlegateUpdateLimitCount(LimitCountEvent limitCountEvent, long limitID = -1);
    public delegate void DlegateUpdateItem(int itemID);
    public delegate void DelegateGuildRaidRank(GuildRaidRankEventType eventType);
    public delegate void DelegateUpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score);
    public delegate void DelegateUpdateGuildRaidEvent(GuildRaidEventType eventType);
    public delegate void DelegateUpdateWorldBossRaidScore(bool isInit, long score, bool highLight);
    public delegate void DelegateCloseGuildRaidAllClearInfoPopupWindow();
    public delegate void DelegateCloseGuildRaidNewSeasonPopup();
    public delegate void DelegateUpdateSelectMarkButtonEvent(SpriteOnOff button);
    public delegate void DelegateUpdateRequestNewMarkEvent();
    public delegate void DelegateUpdateNewUserAttendanceButtonEvent();
    public delegate void DelegateUpdateRecommedHero(List<int> heroList);
    public delegate void DelegateUpdatePresetInfo(PresetListPopupEventType presetListPopupEventType);
    public delegate void DelegateUpdateDungeonResultClose();
    public delegate void DelegateUpdateWorldBoss(WorldBossEvent worldBossEvent);
    public delegate void DelegateOnlineReward(OnlineRewardEvent onlineRewardEvent, int rewardTime);
    public delegate void DelegateInvenvoryGUI(InventoryGUISortEventType eventType);

    /// <summary>
    /// Created eagerly in a static readonly initializer, which the runtime runs once per
    /// application domain before first use, so there is exactly one hub and the field can never be
    /// reassigned.
    /// </summary>
    private static readonly EventGenerator _instance = new EventGenerator();
    /// <summary>
    /// Always returns the same object and never null, because the field is set during type
    /// initialization.
    /// </summary>
    public static EventGenerator instance { get { return _instance; } }

    /// <summary>
    /// Each event field is null until its first handler is added and becomes null again when its
    /// last handler is removed. Every raise method relies on this to tell whether anyone is
    /// listening.
    /// </summary>
    public event DelegateUpdateLanguage OnUpdateLanguage;
    public event DelegateLordInfo OnLordInfo;
    public event DelegateUpdateAttackTeam OnUpdateAttackTeam; //공격팀이 업데이트
    public event DelegateUpdateAttackTeamSave OnUpdateAttackTeamSave; //공격팀 저장
    public event DelegateMasteryController OnUpdateMasteryController;
    public event DelegateLordParameta OnLordParameta;
    public event DelegateLordEvent OnLordEvent;
    public event DelegateCreatureInventory OnInventoryCreature;
    public event DelegatePotentialRestore OnPotentialRestore;
    public event DelegateMonsterInventory OnMonsterInventory;
    public event DelegateMultipleEquipInventory OnMultipleEquipInventory;
    public event DelegateMultipleRuneInventory OnMultipleRuneInventory;
    public event DelegateEquipInventory OnEquipInventory;
    public event DelegateRuneInventory OnRuneInventory;
    public event DelegateItemInventory OnItemInventory;
    public event DelegateEquipGoodsGet OnEquipGoodsGet;
    public event DelegateRebirthMaxAlram OnRebirthMaxAlram;
    public event DelegateDungeonClearAlram OnDungeonClearAlram;
    public event DelegateCreatureLevelUP OnCreatureLevelUP;
    public event DelegateLordLevelupAlarm OnLordLevelupAlarm;
    public event DelegateCostume OnCostume;
    public event DelegateSmallInventory OnSmallInventory;
    public event DelegateFriend OnFriend;
    public event DelegateEndComposeDirect OnEndComposeDirect;
    public event DelegatePotentialPopupEventType OnPotentialPopupEventType;
    public event DelegateGameScene OnGameScene;
    public event DelegateGUIPrefabsUpdate OnGUIPrefabsUpdate;
    public event DelegateSubScenario OnSubScenario;
    public event DelegateUpdateExpedition OnUpdateExpedition;
    public event DelegateUpdateSetGuildRaidMercenary OnUpdateSetGuildRaidMercenary;
    public event DelegateUpdateGetGuildRaidMercenary OnUpdateGetGuildRaidMercenary;
    public event DelegateUpdateScoreTable OnUpdateScoreTable;
    public event DelegateNormalStartGameCompleted OnNormalStartGameCompletedEvent;
    public event DelegateUpdateDungeonClear OnDungeonClear;
    public event DelegateUpdateDungeonResultReward OnDungeonResultReward;
    public event DelegateDungeonEvent OnDungeonEvent;
    public event DelegateInfinityDungeonEvent OnInfinityDungeonEvent;
    public event DelegateAracadeDungeonEvent OnAracadeDungeonEvent;
    public event DelegateTOGDungeonEvent OnTOGDungeonEvent;
    public event DelegateGameDirection OnGameDirection;
    public event DelegateGUI OnGUIEvent;
    public event DelegateMail OnMailEvent;
    public event DelegateArcadeNetwork OnArcadeNetworkEvent;
    public event DelegateArcadeCheckTime OnArcadeCheckTimeEvent;
    public event DelegateArcadeStartGameCompleted OnArcadeStartGameCompletedEvent;
    public event DelegateArcadeSpawnCompleted OnArcadeSpawnCompletedEvent;
    public event DelegatePVPNetwork OnPVPNetworkEvent;
    public event DelegatePVPCheckTime OnPVPCheckTimeEvent;
    public event DelegatePVPStartGameCompleted OnPVPStartGameCompletedEvent;
    public event DelegatePVPPopupGUIClosed OnPVPPopupGUIClosedEvent;
    public event DelegateAttackTeamBack OnAttackTeamBackEvent;
    public event DelegateMonsterInventoryBack OnMonsterInventoryBackEvent;
    public event DelegateFriendBack OnFriendBackEvent;
    public event DelegateHeroInfoMenuBack OnHeroInfoMenuEvent;
    public event DelegateEquipmentMenuMenuBack OnEquipmentMenuMenuEvent;
    public event DelegateShopBuyReadyComplete OnShopBuyReadyComplete;
    public event DelegateShopBuyComplete OnShopBuyComplete;// 인앱 구매기 끝났을때 결과를 보내준다.
    public event DelegateShopOpenComplete OnShopOpenComplete;
    public event DelegateShopEvent OnShopEvent;// 상점 관련 이벤트 이벤트 뷰의 서브 이벤트 관련 참고
    public event DelegateContentsShopHandler OnContentsShopEvent;// 상점 관련 이벤트 이벤트 뷰의 서브 이벤트 관련 참고
    public event DelegateContentsShopBuyAllHandler OnContentsShopBuyAllEvent;// 상점 관련 이벤트 이벤트 뷰의 서브 이벤트 관련 참고
    public event DelegateLaboratoryOpenComplete OnLaboratoryOpenComplete;
    public event DelegatePurchaseRestorationEvent OnPurchaseRestoration;
    public event DelegateChattingAdd OnChattingAdd;
    public event DelegateChattingChanelChange OnChattingChanelChange;
    public event DelegateChattingJoinWhenGuildJoin OnChattingJoinWhenGuildJoin;
    public event DelegateChattingGuildNewAlram OnChattingGuildNewAlram;
    public event DelegateSellShopItem OnSellShopItem;
    public event DelegateBoardNetwork OnBoardNetworkEvent;
    /// <summary>
    /// Emptied by RemoveBattleEvents, so stage trigger listeners must resubscribe after each call
    /// to it.
    /// </summary>
    public event DelegateTriggerRegisterCharacter OnTriggerRegisterCharacter; //스테이지 패턴의 트리거 체크를 위한 이벤트
    public event DelegateMenuNotify OnMenuNotify;
    public event DeleNeibieLevelUpPackageMenuNotify OnMenuLevelUpPackageNotify;
    public event DelegateAchievementNetwork OnAchievementNetworkEvent;
    public event DelegateAchievementReward OnAchievementRewardEvent;
    public event DelegateGuideQuestSubReward OnGuideQuestSubRewardEvent;
    public event DelegateGuideQuestSubClear OnGuideQuestSubClearEvent;
    public event DelegateHideGuideQuestUI OnHideGuideQuestUIEvent;
    public event DelegateShowGuideQuestSubClearUI OnShowGuideQuestSubClearUIEvent;
    public event DelegateStatusEffectUpdate OnStatusEffectUpdate;
    /// <summary>
    /// Emptied by RemoveBattleEvents along with the trigger registration event.
    /// </summary>
    public event DelegateTagEvent OnTagEvent;
    public event DelegateUseInvenItemEvent OnUseInvenItemEvent;
    public event DelegateDimensionBreakNetwork OnDimensionBreakNetworkEvent;
    public event DelegateDimensionBreakStartGameCompleted OnDimensionBreakStartGameCompletedEvent;
    public event DelegateDimensionBreakMatchingPPRefresh OnDimensionBreakMatchingPPRefreshEvent;
    public event DelegateDimensionBreakDirectionPopupCompleted OnDimensionBreakDirectionPopupCompletedEvent;
    public event DelegateDimensionBreakRouteDirection OnDimensionBreakRouteDirectionEvent;
    public event DelegateOnTimeEvent OnTimeEvent;
    public event DelegateTutorialEvent OnTutorialEvent;
    public event DelegateTutorialFinish OnTutorialFinish;
    public event DelegateUpdateDailyData OnUpdateDailyData;
    public event DelegateUpdateEquipmentDictionary OnUpdateEquipmentDictionary;
    public event DelegateUpdateGacha OnUpdateGacha;
    public event DelegateGameAgreement OnGameAgreementEvent;
    public event DelegatePostAttendanceEvent OnPostAttendanceEvent;
    public event DelegateShowStrongWayPopup OnShowStrongWayEvent;
    public event DelegateCangeEventCoin OnChangeEventCoin;
    public event DelegateRequstErrorProcess OnGuildRequstErrorProcess;
    public event DelegateGuildJoinEvent OnGuildNoMemberEvent;
    public event DelegateGuildDenyEvent OnGuildDenyEvent;
    public event DelegateGuildOpenEvent OnGuildOpenEvent;
    public event DelegateGuildOpneLobby OnGuildOpenLobbyEvent;
    public event DelegateGuildOpenTab OnGuildOpenTab;
    public event DelegateJoinMenuRecommendGuild OnJoinMenuRecommendGuild;
    public event DelegateGuildDenyRequestMember OnGuildDenyRequestMember;
    public event DelegateGuildMasterRequestMember OnGuildMasterRequestMember;
    public event DelegateTakeoverName OnTakeoverNameEvent;
    public event DelegateRequstMemberList OnRequstMemberList;
    public event DelegateGuilInviteMemberList OnInvitedMemberList;
    public event DelegateReleaseMember OnRelaseMember;
    public event DelegateLeave OnLeaveMemeber;
    public event DelegateChangeGuildNoticeIntro OnChangeGuildNoticeEvent;
    public event DelegateChangeGuildMark OnChangeGuildMark;
    public event DelegateCompleteChangeMark OnCompleteChangeMark;
    public event DelegateCompleteChangeName OnCompleteChangeGuildName;
    public event DelegateSelectMarkItem OnSelectMarkItem;
    /// <summary>
    /// The event name and its delegate type name differ; it is raised only by
    /// UpdateCloseMainLobbyEnterGuildEvent, which returns the handler's bool.
    /// </summary>
    public event DelegateGuildFriendVisitGuild OnCloseMainLobbyEnterGuildMenu;
    public event DelegateGuildLobbyCloseEvent OnGuildLobbyCloseEvent;
    public event DelegateMainLobbyCloseGuildButtonEvent OnMainLobbyCloseGuildButtonEvent;
    public event DelegateGuildAttedanceNewmarkEvent OnGuildAttedanceNewMarkEvent;
    public event DelegateGetGuildAttedanceRewardEvent OnGetGuildAttedanceRewardEvent;
    public event DelegateGuildAttedanceEvent OnGuildAttedanceEvent;
    public event DelegateGuildRewardAttendanceOnLobbyEvent OnGuildRewardAttendanceOnLobbyEvent;
    /// <summary>
    /// Emptied by RemoveGuildDirectingEvent.
    /// </summary>
    public event DelegateGuildLobbyDirectingEvent OnGuildDirectingEvent;
    /// <summary>
    /// Emptied by RemovePostAfterReqGuildInfo.
    /// </summary>
    public event DelegatePostAfterReqGuildInfo OnPostAfterReqGuildInfoEvent;
    public event DelegateGuildNoticeEvent OnGuildNoticeEvent;
    public event DelegateGuildNewMark OnGuildNewMark;
    public event DelegatetAttendaceRewradUpdateEvent OnAttendaceRewradUpdateEvent;
    public event DelegateCheckCompletedAttendanceEvent OnCheckCompletedAttedanceEvent;
    public event DelegateRequstInviteNewmark OnRequestInviteNewMark;
    /// <summary>
    /// Emptied by RemoveTouchTileSpawnActionEvent together with the auto-placement event.
    /// </summary>
    public event DelegateTouchTileSpawnEvent OnTouchTileSpawnEvent;
    public event DelegateAutoPlacementSpawn OnAutoPlacementToSpawn;
    /// <summary>
    /// Emptied by RemoveArcadeSpawnActionEvent, which touches only this one spawn event.
    /// </summary>
    public event DelegateTouchPairSpawnEvent OnTouchPairSpawn;
    public event DelegateUpdateGuildRaidSpawnEvent OnUpdateGuildRaidSpawnEvent;
    public event DelegateWaveCompletionHandler OnWaveCompletionEvent;
    public event DelegateRepeatPlay OnRepeatPlay;
    /// <summary>
    /// This and the limit-count event below are raised by two overloads that share the name
    /// UpdateEquipExtractPopup; the argument list picks which event fires.
    /// </summary>
    public event DlegateTutorialEquipExtractedPopup OnTutorialEquipExtractPopup;
    public event DlegateUpdateLimitCount OnUpdateLimitCount;
    public event DlegateUpdateItem OnUpdateItem;
    public event DelegateSoulGear OnSoulGear;
    public event DelegateGuildRaidRank OnGuildRaidRank;
    public event DelegateUpdateGuildRaidScore OnUpdateGuildRaidScore;
    public event DelegateUpdateGuildRaidEvent OnUpdateGuildRaidEvent;
    public event DelegateUpdateWorldBossRaidScore OnUpdateWorldBossRaidScore;
    public event DelegateCloseGuildRaidAllClearInfoPopupWindow OnCloseGuildRaidAllClearInfoPopupWindow;
    public event DelegateCloseGuildRaidNewSeasonPopup OnCloseGuildRaidNewSeasonPopup;
    public event DelegateUpdateSelectMarkButtonEvent OnUpdateSelectMarkButton;
    public event DelegateUpdateRequestNewMarkEvent OnUpdateRequestNewMarkEvent;
    /// <summary>
    /// Returns bool; UpdateOnGuildLobbyCloseVisitWindow forwards the handler's result.
    /// </summary>
    public event DelegateGuildLobbyCloseVisitWindow OnGuildLobbyCloseVisitWindow;
    public event DelegateUpdateNewUserAttendanceButtonEvent OnUpdateNewUserAttendanceButtonEvent;
    public event DelegateUpdateRecommedHero OnUpdateRecommedHero;    
    public event DelegateUpdatePresetInfo OnUpdatePresetInfo;    
    public event DelegateUpdateDungeonResultClose OnUpdateDungeonResultClose;
    public event DelegateUpdateWorldBoss OnUpdateWorldBoss;
    public event DelegateOnlineReward OnOnlineReward;
    public event DelegateInvenvoryGUI OnInvenvoryGUISortEvent;


    /// <summary>
    /// Shows the pattern every raise method follows. The null check avoids a NullReferenceException
    /// when nobody is subscribed. The call runs each handler in turn before returning. If a handler
    /// throws, later handlers in the list do not run and the exception reaches the caller of this
    /// method.
    /// </summary>
    public void UpdateLanguage()
    {
        if (OnUpdateLanguage != null)
            OnUpdateLanguage();
    }

    /// <summary>
    /// 일일 다이아 제한 초과 팝업 이벤트
    /// </summary>
    public void UpdateShowStrongWayPopup()
    {
        if (OnShowStrongWayEvent != null)
            OnShowStrongWayEvent();
    }

    /// <summary>
    /// 코인 이벤트 상태 변경 이벤트
    /// </summary>
    public void UpdateEventCoinChangeState(CoinEventStateType stateType)
    {
        // The braces make no difference; behavior matches the single-line form used elsewhere.
        if (OnChangeEventCoin != null)
        {
            OnChangeEventCoin(stateType);
        }

    }
    /// <summary>
    /// Callers that care only about the flag can omit the parameter, and handlers then receive
    /// LordFlagParameter.None.
    /// </summary>
    public void UpdateLordInfo(LordFlag flag, LordFlagParameter parameter = LordFlagParameter.None)
    {
        if (OnLordInfo != null)
            OnLordInfo(flag, parameter);
    }

    public void UpdateAttackTeam()
    {
        if (OnUpdateAttackTeam != null)
            OnUpdateAttackTeam();
    }

    public void UpdateAttackTeamSave(AttackTeamSaveKind kind)
    {
        if (OnUpdateAttackTeamSave != null)
            OnUpdateAttackTeamSave(kind);
    }

    public void UpdateMasteryController(LordSkillMsteryEventType type)
    {
        if (OnUpdateMasteryController != null)
            OnUpdateMasteryController(type);
    }

    public void LordParametaEvent(LordFlag flag)
    {
        if (OnLordParameta != null)
            OnLordParameta(flag);
    }

    /// <summary>
    /// Unlike most ID-style parameters here, which default to -1, this one defaults to 0, so
    /// handlers see 0 when the caller passes only the event type.
    /// </summary>
    public void LordEvent(LordEventType eventType, int param = 0)
    {
        if (OnLordEvent != null)
            OnLordEvent(eventType, param);
    }

		/// <summary>
		/// Called with only the event type, this sends -1 and true, reporting a successful event
		/// with no single creature attached.
		/// </summary>
		public void UpdateInventoryCreature(CreatureInventoryEventType eventType, long creatureInstanceID = -1, bool isSuccess = true)
    {
        if (OnInventoryCreature != null)
            OnInventoryCreature(eventType, creatureInstanceID, isSuccess);
    }
    //인연 복원의 결과창이 닫힌 후 호출된다.
    public void UpdatePotentialRestore(PotentialRestoreResultType resultType)
    {
        if(OnPotentialRestore != null)
            OnPotentialRestore(resultType);
    }
    public void UpdateMonsterInventory(MonsterInventoryEventType eventType)
    {
        if (OnMonsterInventory != null)
            OnMonsterInventory(eventType);
    }
    //MultipleEquip 이벤트는 장비 인스턴스아이디 리스트가 있으면 장비, 크리쳐 인스턴스 아이디 리스트가 있으면 용병에 대한 처리를 해준다 
    //(장비 와 용병에 대한 리스트를 넘겨줄 수 없다)
    public void UpdateMultipleEquipInventory(MultipleEquipInventoryEventType eventType, List<long> equipmentInstanceIDs = null ,bool isSuccess = true ,List<long> creatureInstanceIDs = null)
    {
        if (OnMultipleEquipInventory != null)
            OnMultipleEquipInventory(eventType, equipmentInstanceIDs, isSuccess, creatureInstanceIDs);
    }

    /// <summary>
    /// Omitted IDs arrive as -1 and isSuccess as true, so a call with only the event type reports
    /// success with no equipment or creature attached.
    /// </summary>
    public void UpdateEquipInventory(EquipInventoryEventType eventType, long equipmentInstanceID = -1, bool isSuccess = true, long creatureInstanceID = -1)
    {
        if (OnEquipInventory != null)
            OnEquipInventory(eventType, equipmentInstanceID, isSuccess, creatureInstanceID);
    }

    //MultipleEquip 이벤트는 장비 인스턴스아이디 리스트가 있으면 장비, 크리쳐 인스턴스 아이디 리스트가 있으면 용병에 대한 처리를 해준다 
    //(장비 와 용병에 대한 리스트를 넘겨줄 수 없다
    public void UpdateMultipleRuneInventory(MultipleRuneInventoryEventType eventType, List<long> equipmentInstanceIDs = null, bool isSuccess = true, List<long> creatureInstanceIDs = null)
    {
        if (OnMultipleRuneInventory != null)
            OnMultipleRuneInventory(eventType, equipmentInstanceIDs, isSuccess, creatureInstanceIDs);
    }

    /// <summary>
    /// Same -1 and true defaults as UpdateEquipInventory; the rune ID is passed in the parameter
    /// named equipmentInstanceID.
    /// </summary>
    public void UpdateRuneInventory(RuneInventoryEventType eventType, long equipmentInstanceID = -1, bool isSuccess = true, long creatureInstanceID = -1)
    {
        if (OnRuneInventory != null)
            OnRuneInventory(eventType, equipmentInstanceID, isSuccess, creatureInstanceID);
    }

    /// <summary>
    /// invenItem is optional and arrives as null when the caller supplies only the event and data
    /// ID.
    /// </summary>
    public void UpdateItemInventory(ItemInventoryEventType invenEvent, int dataID, InventoryItemData invenItem = null)
    {
        if (OnItemInventory != null)
            OnItemInventory(invenEvent, dataID, invenItem);
    }

    /// <summary>
    /// Both IDs fall back to -1 when omitted, so handlers should treat -1 as "not supplied".
    /// </summary>
    public void UpdateEquipGoodsGet(EquipGoodsGetType eventType, long instanceID = -1, int shopDataID = -1)
    {
        if (OnEquipGoodsGet != null)
            OnEquipGoodsGet(eventType, instanceID, shopDataID);
    }

    public void UpdateRebirthMaxAlram(int heroDataID)
    {
        if (OnRebirthMaxAlram != null)
            OnRebirthMaxAlram(heroDataID);
    }

    public void UpdateDungeonClearAlram(DungeonType dungeonType)
    {
        if (OnDungeonClearAlram != null)
            OnDungeonClearAlram(dungeonType);
    }

    /// <summary>
    /// All four values are forwarded without checks; nothing here ensures afterLevel is larger than
    /// beforeLevel.
    /// </summary>
    public void UpdateCreatureLevelUP(int creatureID, int beforeLevel, int afterLevel, int creatureGrade)
    {
        if (OnCreatureLevelUP != null)
            OnCreatureLevelUP(creatureID, beforeLevel, afterLevel, creatureGrade);
    }

    //affterlevel에 해당하는 레벨 보상 획득 가능 체크, 업적 호출 
    public void UpdateLordLevelupAlarm(int afterLevel)
    {
        if (OnLordLevelupAlarm != null)
            OnLordLevelupAlarm(afterLevel);
    }

    /// <summary>
    /// The method shares its name with its first parameter's type; in a type position the name
    /// resolves to the type, so the signature still refers to the enum. All three IDs default to
    /// -1.
    /// </summary>
    public void CostumeEvent(CostumeEvent costumeEvent, int costumeID = -1, long costumeInstanceID = -1, long creatureInstanceID = -1)
    {
        if (OnCostume != null)
            OnCostume(costumeEvent, costumeID, costumeInstanceID, creatureInstanceID);
    }

    /// <summary>
    /// Both instance IDs and the select flag are required; nothing is filled in for the caller.
    /// </summary>
    public void UpdateSmallInventory(SmallInventoryType inventoryType, long instanceID, long instanceID2, bool select)
    {
        if (OnSmallInventory != null)
            OnSmallInventory(inventoryType, instanceID, instanceID2, select);
    }

    /// <summary>
    /// instanceID defaults to -1 for friend events that concern no single entry.
    /// </summary>
    public void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
    {
        if (OnFriend != null)
            OnFriend(friendEventType, instanceID);
    }

    public void UpdateEndComposeResult(ComposeTypes type)
    {
        if (OnEndComposeDirect != null)
            OnEndComposeDirect(type);
    }
    
    public void UpdatePotentailPopupEvent(PotentialPopupEventType type)
    {
        if (OnPotentialPopupEventType != null)
            OnPotentialPopupEventType(type);
    }

    /// <summary>
    /// Forwards the scene event as is to every subscriber of OnGameScene.
    /// </summary>
    public void UpdateGameSceneEvent(GameSceneEvent gameSceneEvent)
    {
        if (OnGameScene != null)
            OnGameScene(gameSceneEvent);
    }

    /// <summary>
    /// Pairs a prefab kind with a command so one event can drive several GUI prefab updates.
    /// </summary>
    public void UpdateGUIPrefabsCMD(GUIPrefabType type , GUIPrefabUpdateCMDType cmdType)
    {
        if (OnGUIPrefabsUpdate != null)
            OnGUIPrefabsUpdate(type , cmdType);
    }

    public void UpdateSubScenarioEvent(SubScenarioEvent subScenarioEvent, int subScenarioID)
    {
        if (OnSubScenario != null)
            OnSubScenario(subScenarioEvent, subScenarioID);
    }

    /// <summary>
    /// param defaults to -1 when the expedition event carries no value.
    /// </summary>
    public void UpdateExpeditionEvent(ExpeditionEvent expeditionEvent, long param = -1)
    {
        if (OnUpdateExpedition != null)
        {
            OnUpdateExpedition(expeditionEvent, param);
        }
    }

    /// <summary>
    /// param defaults to -1 when no mercenary value is supplied.
    /// </summary>
    public void UpdateSetGuildRaidMercenaryEvent(long param = -1)
    {
        if (OnUpdateSetGuildRaidMercenary != null)
        {
            OnUpdateSetGuildRaidMercenary(param);
        }
    }

    public void UpdateGetGuildRaidMercenary()
    {
        if (OnUpdateGetGuildRaidMercenary != null)
        {
            OnUpdateGetGuildRaidMercenary();
        }
    }

    /// <summary>
    /// The score is sent with its table type so one handler can tell which table changed.
    /// </summary>
    public void UpdateScoreTable(ScoreTableType type, int score)
    {
        if (OnUpdateScoreTable != null)
        {
            OnUpdateScoreTable(type, score);
        }
    }

    /// <summary>
    /// All three values are required: the init flag, the score as a long, and the highlight flag.
    /// </summary>
    public void UpdateWorldBossRaidScore(bool isInit, long score, bool highLight)
    {
        if (OnUpdateWorldBossRaidScore != null)
        {
            OnUpdateWorldBossRaidScore(isInit, score, highLight);
        }
    }

    /// <summary>
    /// The score type tells handlers how the score was obtained; the score itself is forwarded as
    /// is.
    /// </summary>
    public void UpdateGuildRaidScore(GuildRaidScoreGetType scoreType, int score)
    {
        if (OnUpdateGuildRaidScore != null)
        {
            OnUpdateGuildRaidScore(scoreType, score);
        }    
    }

    public void UpdateGuildRaidEvent(GuildRaidEventType eventType)
    {
        if (OnUpdateGuildRaidEvent != null)
        {
            OnUpdateGuildRaidEvent(eventType);
        }
    }

    public void UpdateOnCloseGuildRaidAllClearInfoPopupWindow()
    {
        if (OnCloseGuildRaidAllClearInfoPopupWindow != null)
            OnCloseGuildRaidAllClearInfoPopupWindow();
    }

    public void UpdateOnCloseGuildRaidNewSeasonPopup()
    {
        if (OnCloseGuildRaidNewSeasonPopup != null)
            OnCloseGuildRaidNewSeasonPopup();
    }
    //길드 문장 선택 이벤트
    public void UpdateGuildMarkSelectButtonEvent(SpriteOnOff button)
    {
        if (OnUpdateSelectMarkButton != null)
            OnUpdateSelectMarkButton(button);
    }
    //길드 가입신청자 뉴마크 검사 이벤트
    public void UpdateRequestNewMarkEvent()
    {
        if (OnUpdateRequestNewMarkEvent != null)
            OnUpdateRequestNewMarkEvent();
    }
    //길드 용병 교체 팝업윈도우 닫기 강제 닫기 이벤트
    public bool UpdateOnGuildLobbyCloseVisitWindow()
    {
        if (OnGuildLobbyCloseVisitWindow != null)
            return OnGuildLobbyCloseVisitWindow();
        return false;
    }
    //뉴비 출석 계산식 변경으로 인한 이벤트
    public void UpdateNewUserAttendanceButtonEvent()
    {
        if (OnUpdateNewUserAttendanceButtonEvent != null)
            OnUpdateNewUserAttendanceButtonEvent();
    }

    /// <summary>
    /// One of several "start game completed" signals; this one is for the normal mode, and the
    /// arcade, PVP and dimension-break modes have their own.
    /// </summary>
    public void UpdateNormalStartGameCompleted()
    {
        if (OnNormalStartGameCompletedEvent != null)
            OnNormalStartGameCompletedEvent();
    }

    /// <summary>
    /// isFirstClear is required, so every caller must state whether this clear is the first one.
    /// </summary>
    public void UpdateDungeonClear(int dungeonID, bool isFirstClear)
    {
        if (OnDungeonClear != null)
            OnDungeonClear(dungeonID, isFirstClear);
    }

    public void UpdateDungeonResultReward(DungeonResultRewardType type)
    {
        if (OnDungeonResultReward != null)
            OnDungeonResultReward(type);
    }

    /// <summary>
    /// Like CostumeEvent, the method name matches its parameter's type name; the parameter type
    /// still resolves to the enum.
    /// </summary>
    public void DungeonEvent(DungeonEvent eungeonEvent)
    {
        if (OnDungeonEvent != null)
            OnDungeonEvent(eungeonEvent);
    }

    /// <summary>
    /// isShowAlarm defaults to true, so callers pass false only when they want to suppress the
    /// alarm.
    /// </summary>
    public void UpdateArcadeDungeonEvent(ArcadeDungeonEvent dungeonEvent, bool isShowAlarm = true)
    {
        if (OnAracadeDungeonEvent != null)
            OnAracadeDungeonEvent(dungeonEvent, isShowAlarm);
    }

    /// <summary>
    /// Same defaulting as the arcade dungeon raise method: the alarm flag is true unless the caller
    /// passes false.
    /// </summary>
    public void UpdateInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlarm = true)
    {
        if (OnInfinityDungeonEvent != null)
            OnInfinityDungeonEvent(dungeonEvent, isShowAlarm);
    }

    /// <summary>
    /// Same defaulting as the other dungeon raise methods: the alarm flag is true unless given.
    /// </summary>
    public void UpdateTOGDungeonEvent(TOGDungeonEvent dungeonEvent, bool isShowAlarm = true)
    {
        if (OnTOGDungeonEvent != null)
            OnTOGDungeonEvent(dungeonEvent, isShowAlarm);
    }

    /// <summary>
    /// param defaults to -1 when the direction event needs no value.
    /// </summary>
    public void UpdateGameDirection(GameDirectionEvent directionEvent, int param = -1)
    {
        if (OnGameDirection != null)
            OnGameDirection(directionEvent, param);
    }

    /// <summary>
    /// windowType defaults to WindowType.None for GUI events not tied to one window.
    /// </summary>
    public void UpdateGUI(GUIEventType guiEvent, WindowType windowType = WindowType.None)
    {
        if (OnGUIEvent != null)
            OnGUIEvent(guiEvent, windowType);
    }

    /// <summary>
    /// param1 defaults to 0, not -1, when the mail event carries no value.
    /// </summary>
    public void UpdateMail(MailEventType eventType, long param1 = 0)
    {
        if (OnMailEvent != null)
            OnMailEvent(eventType, param1);
    }

    /// <summary>
    /// errorCode defaults to ErrorCodes.NONE, so success reports can omit it.
    /// </summary>
    public void UpdatePVPNetwork(PVPNetworkEventType pvpEventType, ErrorCodes errorCode = ErrorCodes.NONE)
    {
        if (OnPVPNetworkEvent != null)
            OnPVPNetworkEvent(pvpEventType, errorCode);
    }

    /// <summary>
    /// Same error-code default as the PVP network raise method.
    /// </summary>
    public void UpdateArcadeNetwork(ArcadeNetworkEventType arcadeEventType, ErrorCodes errorCode = ErrorCodes.NONE)
    {
        if (OnArcadeNetworkEvent != null)
            OnArcadeNetworkEvent(arcadeEventType, errorCode);
    }

    public void UpdateArcadeCheckTime()
    {
        if (OnArcadeCheckTimeEvent != null)
            OnArcadeCheckTimeEvent();
    }

    public void UpdateArcadeStartGameCompleted()
    {
        if (OnArcadeStartGameCompletedEvent != null)
            OnArcadeStartGameCompletedEvent();
    }
    /// <summary>
    /// Signals that arcade spawning finished; nothing else is passed.
    /// </summary>
    public void UpdateArcadeSpawnCompleted()
    {
        if (OnArcadeSpawnCompletedEvent != null)
            OnArcadeSpawnCompletedEvent();
    }


    public void UpdatePVPCheckTime()
    {
        if (OnPVPCheckTimeEvent != null)
            OnPVPCheckTimeEvent();
    }

    public void UpdatePVPStartGameCompleted()
    {
        if (OnPVPStartGameCompletedEvent != null)
            OnPVPStartGameCompletedEvent();
    }

    /// <summary>
    /// Sends which PVP popup closed as a WindowType, so one handler can serve several popups.
    /// </summary>
    public void UpdatePVPPopupGUIClosed(WindowType pvpPopupType)
    {
        if (OnPVPPopupGUIClosedEvent != null)
            OnPVPPopupGUIClosedEvent(pvpPopupType);
    }

    /// <summary>
    /// The back-navigation raise methods from here to the equipment menu each forward one transfer
    /// type to their own event.
    /// </summary>
    public void UpdateAttackTeamBack(AttackTeamTransferMenuType eventType)
    {
        if (OnAttackTeamBackEvent != null)
            OnAttackTeamBackEvent(eventType);
    }

    public void UpdateMonsterInventoryBack(MonsterInventoryTransferMenuType eventType)
    {
        if (OnMonsterInventoryBackEvent != null)
            OnMonsterInventoryBackEvent(eventType);
    }

    public void UpdateFriendBack(FriendMenuTransferType transferType)
    {
        if (OnFriendBackEvent != null)
            OnFriendBackEvent(transferType);
    }

    public void UpdateHeroInfoMenuBack(HeroInfoMenuTrasnferType transferType)
    {
        if (OnHeroInfoMenuEvent != null)
            OnHeroInfoMenuEvent(transferType);
    }

    public void UpdateEquipmentMenuBack(EquipmentMenuTransferType transferType)
    {
        if (OnEquipmentMenuMenuEvent != null)
            OnEquipmentMenuMenuEvent(transferType);
    }

    /// <summary>
    /// isNew defaults to true, so a call with only the notify type marks that menu as new.
    /// </summary>
    public void UpdateMenuNotify(MenuNotifyType type, bool isNew = true)
    {
        if (OnMenuNotify != null)
            OnMenuNotify(type, isNew);
    }

    public void UpdateLevelUpPackageMenuNotify()
    {
        if (OnMenuLevelUpPackageNotify != null)
            OnMenuLevelUpPackageNotify();
    }

    public void UpdateShopSellItem()
    {
        if (OnSellShopItem != null)
            OnSellShopItem();
    }

    /// <summary>
    /// Sent with the same arguments as UpdateShopBuyComplete but on its own event, so the "ready"
    /// step and the "complete" step reach different subscribers.
    /// </summary>
    public void UpdateShopBuyReadyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        if (OnShopBuyReadyComplete != null)
            OnShopBuyReadyComplete(shopID, buyResult);
    }

    public void UpdateShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        if (OnShopBuyComplete != null)
            OnShopBuyComplete(shopID, buyResult);
    }

    public void UpdateShopOpenComplete()
    {
        if (OnShopOpenComplete != null)
            OnShopOpenComplete();
    }

    /// <summary>
    /// shopID and itemID default to -1 for shop events that concern no single shop or item.
    /// </summary>
    public void UpdateShopEvent(ShopEvent shopEvent, int shopID = -1, int itemID = -1)
    {
        if (OnShopEvent != null)
            OnShopEvent(shopEvent, shopID, itemID);
    }

    /// <summary>
    /// Same -1 defaults as UpdateShopEvent, but raised on the contents shop event.
    /// </summary>
    public void UpdateContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID = -1, int itemID = -1)
    {
        if (OnContentsShopEvent != null)
            OnContentsShopEvent(contentsShopEvent, shopID, itemID);
    }

    /// <summary>
    /// The shop ID list is passed by reference, so any handler that edits it changes what later
    /// handlers and the caller see.
    /// </summary>
    public void UpdateContentsShopBuyAllEvent(ContentsShopEvent contentsShopEvent, List<int> shopIDList)
    {
        if (OnContentsShopBuyAllEvent != null)
            OnContentsShopBuyAllEvent(contentsShopEvent, shopIDList);
    }

    public void UpdateLaboratoryOpenComplete()// 실험실 오픈이벤트
    {
        if (OnLaboratoryOpenComplete != null)
            OnLaboratoryOpenComplete();
    }

    public void UpdatePurchaseRestorationEvent(PurchaseRestorationEvent restorationEvent)
    {
        if (OnPurchaseRestoration != null)
            OnPurchaseRestoration(restorationEvent);
    }

    public void UpdateUseInvenItem(ItemInfo itemInfo)
    {
        if (OnUseInvenItemEvent != null)
            OnUseInvenItemEvent(itemInfo);
    }

    /// <summary>
    /// ignoreAlram defaults to false and dateTime to null, so a bare call sends a message that may
    /// alert and carries no timestamp.
    /// </summary>
    public void UpdateChattingAdd(string chat, ChatTabType roomType, bool ignoreAlram = false, DateTime? dateTime = null)
    {
        if (OnChattingAdd != null)
            OnChattingAdd(chat,roomType,ignoreAlram, dateTime);
    }

    public void UpdateChattingChanelChange(ChatTabType type)
    {
        if (OnChattingChanelChange != null)
            OnChattingChanelChange(type);
    }

    //길드에 가입하는 순간 호출
    public void UpdateChattingJoinWhenGuildJoin()
    {
        if (OnChattingJoinWhenGuildJoin != null)
            OnChattingJoinWhenGuildJoin();
    }

    public void UpdateChattingGuildNewAlram(bool isNew)
    {
        if (OnChattingGuildNewAlram != null)
            OnChattingGuildNewAlram(isNew);
    }

    /// <summary>
    /// Despite the method name, it raises OnBoardNetworkEvent; errorCode defaults to
    /// ErrorCodes.NONE.
    /// </summary>
    public void UpdateDungeonBoardNetwork(BoardNetworkEventType eventType, ErrorCodes errorCode = ErrorCodes.NONE)
    {
        if (OnBoardNetworkEvent != null)
            OnBoardNetworkEvent(eventType, errorCode);
    }

    /// <summary>
    /// Forwards the Character object itself along with its stage object type, so trigger handlers
    /// can inspect that exact character.
    /// </summary>
    public void UpdateTriggerRegisterCharacter(StageObjectType objType, Character chr)
    {
        if (OnTriggerRegisterCharacter != null)
            OnTriggerRegisterCharacter(objType, chr);
    }

    /// <summary>
    /// Delegate.RemoveAll removes from its first argument every occurrence of the second argument's
    /// handlers. Passing the same event as both therefore yields null and drops every subscriber in
    /// one step, with no need for references to each handler. Only these two events are emptied;
    /// other combat events such as the status effect one keep their handlers. On an already empty
    /// event the result stays null.
    /// </summary>
    public void RemoveBattleEvents()
    {
        OnTagEvent = (DelegateTagEvent)Delegate.RemoveAll(OnTagEvent, OnTagEvent);
        OnTriggerRegisterCharacter = (DelegateTriggerRegisterCharacter)Delegate.RemoveAll(OnTriggerRegisterCharacter, OnTriggerRegisterCharacter);
    }

    /// <summary>
    /// The reward and clear raise methods for guide sub-quests both pass only the sub-quest ID,
    /// each on its own event.
    /// </summary>
    public void UpdateGuideQuestSubReward(int guideQuestSubId)
    {
        if (OnGuideQuestSubRewardEvent != null)
            OnGuideQuestSubRewardEvent(guideQuestSubId);
    }
    public void UpdateGuideQuestSubClear(int guideQuestSubId)
    {
        if (OnGuideQuestSubClearEvent != null)
            OnGuideQuestSubClearEvent(guideQuestSubId);
    }
    public void HideGuideQuestUI()
    {
        if(OnHideGuideQuestUIEvent != null)
            OnHideGuideQuestUIEvent();
    }
    /// <summary>
    /// checkDefferedResult defaults to false, so handlers see true only when a caller asks for it
    /// explicitly.
    /// </summary>
    public void ShowGuideQuestSubClearUI(GuideQuestSubClearType clearType, bool checkDefferedResult = false)
    {
        if(OnShowGuideQuestSubClearUIEvent != null)
            OnShowGuideQuestSubClearUIEvent(clearType, checkDefferedResult);
    }
    

    //업적 이벤트 //
    public void UpdateAchievementNetwork(AchievementNetworkEventType eventType, ErrorCodes errorCode = ErrorCodes.NONE)
    {
        // errorCode defaults to ErrorCodes.NONE for successful achievement network steps.
        if (OnAchievementNetworkEvent != null)
            OnAchievementNetworkEvent(eventType, errorCode);
    }

    public void UpdateAchievementReward(int managedAchievementId)
    {
        if (OnAchievementRewardEvent != null)
            OnAchievementRewardEvent(managedAchievementId);
    }

    /// <summary>
    /// Forwards the owning Character and the effect type so a handler can decide which unit's
    /// display to refresh.
    /// </summary>
    public void UpdateStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType)
    {
        if (OnStatusEffectUpdate != null)
            OnStatusEffectUpdate(statusEffectEventType, owner, skillEffectType);
    }

    /// <summary>
    /// Raises OnTagEvent, which RemoveBattleEvents empties; after that this call does nothing until
    /// a handler subscribes again.
    /// </summary>
    public void TagEvent(TagEventType tagEventType)
    {
        if (OnTagEvent != null)
            OnTagEvent(tagEventType);
    }

    /// <summary>
    /// errorCode defaults to ErrorCodes.NONE, matching the other network raise methods.
    /// </summary>
    public void UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType eventType, ErrorCodes errorCode = ErrorCodes.NONE)
    {
        if (OnDimensionBreakNetworkEvent != null)
            OnDimensionBreakNetworkEvent(eventType, errorCode);
    }

    public void UpdateDimensionBreakStartGameCompleted()
    {
        if (OnDimensionBreakStartGameCompletedEvent != null)
            OnDimensionBreakStartGameCompletedEvent();
    }

    public void UpdateDimensionBreakMatchingPPRefresh()
    {
        if (OnDimensionBreakMatchingPPRefreshEvent != null)
            OnDimensionBreakMatchingPPRefreshEvent();
    }

    public void UpdateDimensionBreakDirectionPopupCompleted()
    {
        if (OnDimensionBreakDirectionPopupCompletedEvent != null)
            OnDimensionBreakDirectionPopupCompletedEvent();
    }

    public void UpdateDimensionBreakRouteDirection()
    {
        if (OnDimensionBreakRouteDirectionEvent != null)
            OnDimensionBreakRouteDirectionEvent();
    }

    public void UpdateOnTimeEvent()
    {
        if (OnTimeEvent != null)
            OnTimeEvent();
    }

    /// <summary>
    /// instanceID defaults to -1 when the tutorial step targets no specific instance.
    /// </summary>
    public void UpdateTutorialEvent(TutorialEvent tutorialEvent, long instanceID = -1)
    {
        if (OnTutorialEvent != null)
            OnTutorialEvent(tutorialEvent, instanceID);
    }

    /// <summary>
    /// Both arguments are required, so callers must state whether the tutorial was skipped.
    /// </summary>
    public void UpdateTutorialFinish(TutorialCompletedType completedType, bool isSkip)
    {
        if (OnTutorialFinish != null)
            OnTutorialFinish(completedType, isSkip);
    }

    public void UpdateDailyData()
    {
        if (OnUpdateDailyData != null)
            OnUpdateDailyData();
    }

    public void UpdateEquipmentDictionraty()
    {
        if (OnUpdateEquipmentDictionary != null)
            OnUpdateEquipmentDictionary();
    }

    /// <summary>
    /// callerWindowType defaults to WindowType.None when the gacha event is not tied to a calling
    /// window.
    /// </summary>
    public void UpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType = WindowType.None)
    {
        if (OnUpdateGacha != null)
            OnUpdateGacha(gachaEvent, callerWindowType);
    }

    public void UpdateGameAgreement(GameAgreementEvent agreementEvent)
    {
        if (OnGameAgreementEvent != null)
            OnGameAgreementEvent(agreementEvent);
    }

    public void UpdatePostAttendanceEvent()
    {
        if (OnPostAttendanceEvent != null)
            OnPostAttendanceEvent();
    }

    /// <summary>
    /// Hands a guild request's error code to whichever handlers are listening; nothing is checked
    /// or logged here.
    /// </summary>
    public void UpdateGuildRequstErrorProcess(ErrorCodes errcode)
    {
        if(OnGuildRequstErrorProcess != null)
            OnGuildRequstErrorProcess(errcode);
    }

    /// <summary>
    /// Raises OnGuildNoMemberEvent, whose name differs from this method's.
    /// </summary>
    public void UpdateGuildEvent(GuildEventType eventType)
    {
        if(OnGuildNoMemberEvent != null)
            OnGuildNoMemberEvent(eventType);
    }

    /// <summary>
    /// The index is forwarded with the event type; nothing checks that it is valid.
    /// </summary>
    public void UpdateDenyGuild(long index,GuildEventType eventType)
    {
        if(OnGuildDenyEvent != null)
            OnGuildDenyEvent(index, eventType);
    }

    public void UpdateOpenGuild()
    {
        if(OnGuildOpenEvent != null)
            OnGuildOpenEvent();
    }

    public void UpdateGuildOpenLobby(GuildUserType usertype)
    {
        if(OnGuildOpenLobbyEvent != null)
            OnGuildOpenLobbyEvent(usertype);
    }

    public void UpdateGuildOpenTab(GuildNoMemberTabType tabtype)
    {
        if(OnGuildOpenTab != null)
            OnGuildOpenTab(tabtype);
    }

    public void UpdateGuildRecommendGuild()
    {
        if(OnJoinMenuRecommendGuild != null)
            OnJoinMenuRecommendGuild();
    }

    /// <summary>
    /// Raises OnGuildDenyRequestMember with no arguments.
    /// </summary>
    public void UpdaetDenyRequestMember()
    {
        if(OnGuildDenyRequestMember != null)
            OnGuildDenyRequestMember();
    }

    public void UpdateGuildMasterRequestMember(GuildManageType managetype)
    {
        if(OnGuildMasterRequestMember != null)
            OnGuildMasterRequestMember(managetype);
    }

    /// <summary>
    /// The first argument lands in the handler parameter that the delegate names mastername, even
    /// though it is called guildname here.
    /// </summary>
    public void UpdateSetupTakeoverInfo(string guildname, string membername, long lordid)
    {
        if(OnTakeoverNameEvent != null)
            OnTakeoverNameEvent(guildname, membername, lordid);
    }

    public void UpdateRequestMember()
    {
        if(OnRequstMemberList != null)
            OnRequstMemberList();
    }

    public void UpdateInviteMemberList()
    {
        if(OnInvitedMemberList != null)
            OnInvitedMemberList();
    }

    public void UpdateReleaseMember()
    {
        if(OnRelaseMember != null)
            OnRelaseMember();
    }

    public void UpdateLeaveGuild()
    {
        if(OnLeaveMemeber != null)
            OnLeaveMemeber();
    }

    /// <summary>
    /// The byte kind and the text are forwarded as is to OnChangeGuildNoticeEvent.
    /// </summary>
    public void UpdateGuildNotice(byte type, string message)
    {
        if(OnChangeGuildNoticeEvent != null)
            OnChangeGuildNoticeEvent(type,message);
    }

    /// <summary>
    /// Pairs an edit kind with a data string; handlers must know which format each kind uses.
    /// </summary>
    public void UpdateGuildMark(EditGuildMarkType type, string data)
    {
        if(OnChangeGuildMark != null)
            OnChangeGuildMark(type, data);
    }

    /// <summary>
    /// The array is passed by reference, so handlers and the caller share the same elements.
    /// </summary>
    public void UpdateGuildMarkComplete(string[] data)
    {
        if(OnCompleteChangeMark != null)
            OnCompleteChangeMark(data);
    }
    
    public void UpdateGuildNameComplete(string newName)
    {
        if(OnCompleteChangeGuildName != null)
            OnCompleteChangeGuildName(newName);
    }

    public void UpdateSelectGuildMark(SpriteOnOff button)
    {
        if(OnSelectMarkItem != null)
            OnSelectMarkItem(button);
    }

    /// <summary>
    /// Returns the last handler's bool, or false when no handler is subscribed.
    /// </summary>
    public bool UpdateCloseMainLobbyEnterGuildEvent()
    {
        if(OnCloseMainLobbyEnterGuildMenu != null)
            return OnCloseMainLobbyEnterGuildMenu();
        return false;
    }

    public void UpdateGuildLobbyClose()
    {
        if(OnGuildLobbyCloseEvent != null)
            OnGuildLobbyCloseEvent();
    }

    public void UpdateMainLobbyCloseForGuildButtonEvent()
    {
        if(OnMainLobbyCloseGuildButtonEvent != null)
            OnMainLobbyCloseGuildButtonEvent();
    }

    /// <summary>
    /// Forwards a count of guild attendance new marks to the handlers.
    /// </summary>
    public void UpdateGuildAttendanceNewMark(int count)
    {
        if(OnGuildAttedanceNewMarkEvent != null)
            OnGuildAttedanceNewMarkEvent(count);
    }

    public void UpdateGuildRewardAttendanceOnLobby()
    {
        if(OnGuildRewardAttendanceOnLobbyEvent != null)
            OnGuildRewardAttendanceOnLobbyEvent();
    }

    

    public void UpdateGuildAttedance()
    {
        if(OnGuildAttedanceEvent != null)
            OnGuildAttedanceEvent();
    }

    public void UpdateGuildDirectingEvent()
    {
        if(OnGuildDirectingEvent != null)
            OnGuildDirectingEvent();
    }

    /// <summary>
    /// Empties the guild directing event the same way RemoveBattleEvents does, so every handler is
    /// dropped at once.
    /// </summary>
    public void RemoveGuildDirectingEvent()
    {
        OnGuildDirectingEvent = (DelegateGuildLobbyDirectingEvent)Delegate.RemoveAll(OnGuildDirectingEvent, OnGuildDirectingEvent);
    }

    public void UpdatePostAfterReqGuildInfo()
    {
        if(OnPostAfterReqGuildInfoEvent != null)
            OnPostAfterReqGuildInfoEvent();
    }

    /// <summary>
    /// Drops every post-guild-info handler in one step; later calls to UpdatePostAfterReqGuildInfo
    /// do nothing until someone subscribes again.
    /// </summary>
    public void RemovePostAfterReqGuildInfo()
    {
        OnPostAfterReqGuildInfoEvent = (DelegatePostAfterReqGuildInfo)Delegate.RemoveAll(OnPostAfterReqGuildInfoEvent, OnPostAfterReqGuildInfoEvent);
    }

    /// <summary>
    /// eventData defaults to null, so handlers must allow for a notice event with no reserve data.
    /// </summary>
    public void UpdateGuildNoticeEvent(GuildEvent eventType, GuildReserveEventData eventData = null)
    {
        if(OnGuildNoticeEvent != null)
            OnGuildNoticeEvent(eventType, eventData);
    }

    /// <summary>
    /// Forwards the member list by reference without checking it for null or empty.
    /// </summary>
    public void UpdateGuildNewMark(List<GuildMember> reqmember)
    {
        if (OnGuildNewMark != null)
            OnGuildNewMark(reqmember);
    }

    public void UpdateAttendaceRewradUpdateEvent()
    {
        if (OnAttendaceRewradUpdateEvent != null)
            OnAttendaceRewradUpdateEvent();
    }
    public void UpdateCheckCompletedAttendanceEvent()
    {
        if (OnCheckCompletedAttedanceEvent != null)
            OnCheckCompletedAttedanceEvent();
    }

    /// <summary>
    /// The flag tells handlers whether to show or hide the invite new mark.
    /// </summary>
    public void UpdateRequstInviteNewMark(bool IsShow)
    {
        if (OnRequestInviteNewMark != null)
            OnRequestInviteNewMark(IsShow);
    }

    /// <summary>
    /// Returns the last handler's answer on whether the touch on this tile spawned something, or
    /// false when no one listens.
    /// </summary>
    public bool UpdateTouchTileSpawnEvent(GameMapTile tile)
    {
        if(OnTouchTileSpawnEvent != null)
            return OnTouchTileSpawnEvent(tile);
        return false;
    }

    /// <summary>
    /// Same return rule as the tile spawn raise method: last handler's result, or false with no
    /// subscriber.
    /// </summary>
    public bool UpdateAutoPlacementSpawn(int index, InventoryCreatureData spawndata)
    {
        if (OnAutoPlacementToSpawn != null)
            return OnAutoPlacementToSpawn(index, spawndata);
        return false;
    }

    /// <summary>
    /// Same return rule: last handler's result, or false with no subscriber.
    /// </summary>
    public bool UpdateTouchPairSpawn(int index, int Target)
    {
        if (OnTouchPairSpawn != null)
            return OnTouchPairSpawn(index, Target);
        return false;
    }

    /// <summary>
    /// Empties only the touch-pair spawn event; the tile and auto-placement spawn events are
    /// emptied separately by RemoveTouchTileSpawnActionEvent.
    /// </summary>
    public void RemoveArcadeSpawnActionEvent()
    {
        OnTouchPairSpawn = (DelegateTouchPairSpawnEvent)Delegate.RemoveAll(OnTouchPairSpawn, OnTouchPairSpawn);
    }
    public void UpdateGuildRaidSpawnEvent(int count)
    {
        if (OnUpdateGuildRaidSpawnEvent !=null)
            OnUpdateGuildRaidSpawnEvent(count);
    }

    /// <summary>
    /// Forwards the wave count unchanged to wave completion handlers.
    /// </summary>
    public void UpdateWaveCompletion(int waveCount)
    {
        if (OnWaveCompletionEvent != null)
            OnWaveCompletionEvent(waveCount);
    }
    /// <summary>
    /// Empties two spawn events in one step: touch-on-tile and auto placement. After this the
    /// matching raise methods return false until new handlers subscribe.
    /// </summary>
    public void RemoveTouchTileSpawnActionEvent()
    {
        OnTouchTileSpawnEvent = (DelegateTouchTileSpawnEvent)Delegate.RemoveAll(OnTouchTileSpawnEvent, OnTouchTileSpawnEvent);
        OnAutoPlacementToSpawn = (DelegateAutoPlacementSpawn)Delegate.RemoveAll(OnAutoPlacementToSpawn, OnAutoPlacementToSpawn);

    }

    /// <summary>
    /// Forwards the repeat-play event to OnRepeatPlay as is.
    /// </summary>
    public void RepeatPlay(RepeatPlayEvent repeatPlayEvent)
    {
        if (OnRepeatPlay != null)
            OnRepeatPlay(repeatPlayEvent);
    }
    /// <summary>
    /// The parameterless overload raises the tutorial extract popup event.
    /// </summary>
    public void UpdateEquipExtractPopup()
    {
        if (OnTutorialEquipExtractPopup != null)
            OnTutorialEquipExtractPopup();
    }
    /// <summary>
    /// This overload raises the limit-count event instead; limitID defaults to -1 when omitted.
    /// </summary>
    public void UpdateEquipExtractPopup(LimitCountEvent limitCountEvent, long limitID = -1)
    {
        if (OnUpdateLimitCount != null)
            OnUpdateLimitCount(limitCountEvent, limitID);
    }
    public void UpdateItem(int itemID)
    {
        if (OnUpdateItem != null)
        {
            OnUpdateItem(itemID);
        }
    }

    /// <summary>
    /// tableID and InstanceID default to -1; the method name matches its parameter's type name,
    /// which still resolves to the type.
    /// </summary>
    public void SoulGearEvent(SoulGearEvent soulGearEvent, int tableID = -1, long InstanceID = -1)
    {
        if (OnSoulGear != null)
            OnSoulGear(soulGearEvent, tableID, InstanceID);
    }

    public void UpdateGuildRaidRankEvent(GuildRaidRankEventType eventType)
    {
        if(OnGuildRaidRank != null)
        {
            OnGuildRaidRank(eventType);
        }
    }

    /// <summary>
    /// Forwards the hero ID list by reference without checking it for null.
    /// </summary>
    public void UpdateRecommendHero(List<int> heroList)
    {
        if (OnUpdateRecommedHero != null)
            OnUpdateRecommedHero(heroList);
    }

    public void UpdatePresetInfo(PresetListPopupEventType presetListPopupEventType)
    {
        if (OnUpdatePresetInfo != null)
        {
            OnUpdatePresetInfo(presetListPopupEventType);
        }
    }

    //월드 보스
    public void UpdateWorldBossRaid(WorldBossEvent worldBossEvent)
    {
        if (OnUpdateWorldBoss != null)
            OnUpdateWorldBoss(worldBossEvent);
    }

    /// <summary>
    /// Like the other methods named after their parameter type, the parameter still resolves to the
    /// enum; the reward time is forwarded unchanged.
    /// </summary>
    public void OnlineRewardEvent(OnlineRewardEvent onlineRewardEvent, int rewardTime)
    {
        if (OnOnlineReward != null)
            OnOnlineReward(onlineRewardEvent, rewardTime);
    }

    public void UpdateDungeonResultClose()
    {
        if (OnUpdateDungeonResultClose != null)
            OnUpdateDungeonResultClose();
    }

    /// <summary>
    /// Forwards the sort event type to the inventory GUI sort event.
    /// </summary>
    public void UpdatenInvenvoryGUISort(InventoryGUISortEventType inventoryGUISortEvent)
    {
        if (OnInvenvoryGUISortEvent != null)
            OnInvenvoryGUISortEvent(inventoryGUISortEvent);
    }


    public void Clear()
    {
    }
}
