using System.Collections.Generic;
using UnityEngine;
using HiddenObjectGameCommon;
public partial class GameStatistics
{
	/// <summary>
	/// Single shared instance. The constructor is private, so instance is the only access.
	/// </summary>
	private static readonly GameStatistics _instance = new GameStatistics();
	public static GameStatistics instance
	{
		get { return _instance; }
	}

	private GameStatistics()
	{
	}

	//-------실험 : 한정 소모 컨텐츠 관리 통계----
	/// <summary>
	/// 던전
	/// </summary>
	public const string ContentsDungeon = "던전";

	/// <summary>
	/// 던전 보상
	/// </summary>
	public const string ContentsDungeonReward = "던전 보상";


	/// <summary>
	/// 원정대
	/// </summary>
	public const string ContentsExpedition = "원정대";

	/// <summary>
	/// 원정대 즉시 완료
	/// </summary>
	public const string ContentsExpeditionFinishNow = "원정대 즉시완료";


	/// <summary>
	/// 상점
	/// </summary>
	public const string ContentsShop = "상점";

	// 상점 구입
	public const string ContentsShopBuy = "상점 구입";

	/// <summary>
	/// 캐시가챠
	/// </summary>
	public const string ContentsShopCash = "캐시 가챠";


	/// <summary>
	/// 친구가챠
	/// </summary>
	public const string ContentsShopFriendPoint = "우정포인트 가챠";


	/// <summary>
	/// 판매
	/// </summary>
	public const string ContentsSell = "판매";



	/// <summary>
	/// 업적
	/// </summary>
	public const string ContentsAchievement = "업적";


	/// <summary>
	/// PVP
	/// </summary>
	public const string ContentsPVP = "PVP";


	/// <summary>
	/// 스토리
	/// </summary>
	public const string ContentsSubStory = "스토리";



	/// <summary>
	/// 환생
	/// </summary>
	public const string ContentsRebirth = "환생";
	/// <summary>
	/// 한계돌파
	/// </summary>
	public const string ContentsLimitBreak = "한계돌파";
	//환생 재료(MessageBoxManager.cs)
	/// <summary>
	/// 환생재료(환생버튼 누르면 좌측에 올라오는 기본재료)
	/// </summary>
	public const string ContentsRebirthMaterial = "환생 재료";
	/// <summary>
	/// These strings are sent as analytics event or route names. Changing one splits its data from
	/// the events already recorded under the old name.
	/// </summary>
	public const string ContentsUpgradeCreature = "개조";
	public const string ContentsUpgradePotentialSlot = "잠재력 슬롯 강화";
	public const string ContentsPotentialUnlock = "잠재력 슬롯 해금";
	public const string ContentsEXPCompose = "경험치 합성";
	//수학재료(MessageBoxManager.cs)
	/// <summary>
	/// 수학재료(강화버튼 누르면 좌측에 올라오는 기본재료)
	/// </summary>
	public const string ContentsEXPComposeMaterial = "합성 재료";


	/// <summary>
	/// 장비강화
	/// 제련은 장비강화의 통계 부분에서 따로 처리
	/// </summary>
	public const string ContentsUpgradeEquipment = "장비 강화";
	/// <summary>
	///  장비 강화시에 좌측 상단에 올라오는 재료
	/// </summary>
	public const string ContentsUpgradeEquipmentMaterial = "강화 재료";
	public const string ContentsSmelt = "제련";	// EnchantEquipmentGUI.cs
	public const string ContentsSmeltEquipment = "장비 제련";
	public const string ContentsChangeEquipment = "장비 교환";

	/// <summary>
	/// 메일
	/// </summary>
	public const string ContentsMail = "메일";		
	/// <summary>
	/// 이벤트 지급 메일
	/// </summary>
	public const string ContentsMailEvent = "이벤트 지급(메일)";

	/// <summary>
	/// 친구 시스템에서 보낸 메일
	/// </summary>
	public const string ContentsMailFriend = "친구 메일";

	public const string ContentsLogo = "로고 스플래시";		//추가됨

	/// <summary>
	/// 스테미나 포션으로 회복2
	/// </summary>
	public const string ContentsStaminaChargeByUseItem = "포션사용충전";
	public const string ContentsStaminaImmediatelyCharge = "즉시 충전";
	public const string ContentsStaminaFlask = "에너지 플라스크";
	public const string ContentsLordMastery = "로드 마스터리";

	//차원돌파조각(보상), 차원돌파--------
	/// <summary>
	/// 차원돌파 조각
	/// </summary>
	public const string ContentsDimensionBreak = "차원돌파";
	public const string ContentsLaboratory = "연구소";
}




//	Event names follow this naming convention: {GameFeature}{GamePrompt}.
public partial class GameStatistics
{
	//---Funnel 퍼널 (Segment)-----------------------------
	/// <summary>
	/// 어플 최초 실행
	/// </summary>
	public const string FunnelLogo = "01_AppLaunch";

	/// <summary>
	/// 패치 시작
	/// </summary>
	public const string FunnelPatch = "02_DownLoad1_Start";

	/// <summary>
	/// 패치 완료(기획문서 작업시에 임의로 패치 완료 시점 변경할 수 있음)
	/// </summary>
	public const string FunnelFinish = "03_DownLoad1_Complete";

	/// <summary>
	/// 음성 패치 시작
	/// </summary>
	public const string FunnelVoicePatch = "04_DownLoad2_Start";

	/// <summary>
	/// 음성 패치 완료
	/// </summary>
	public const string FunnelVoicePatchFinish = "05_DownLoad2_Complete";

	/// <summary>
	/// NPSN 연동 완료
	/// </summary>
	public const string FunnelConnectNPA2 = "06_NPSN_Complete";

	/// <summary>
	/// SKIP 버튼 클릭 1 (인트로 스토리 스킵)
	/// </summary>
	public const string FunnelSkip1 = "07_SKIP1";


	/// <summary>
	/// 닉네임 결정
	/// </summary>
	public const string FunnelNickName2 = "08_Create_Nickname";

	/// <summary>
	/// SKIP 버튼 클릭 2(인트로 스토리 스킵)
	/// </summary>
	public const string FunnelSkip2 = "09_SKIP2";

	/// <summary>
	/// 배틀 클릭
	/// </summary>
	public const string FunnelEnterBattle = "10_Enter_Battle";

	/// <summary>
	/// 1 - 던전1 시작
	/// </summary>
	public const string FunnelEnterDungeon100020 = "11_Island1_Start";

	/// <summary>
	/// SKIP 버튼 클릭3(전투 스토리 스킵)
	/// </summary>
	public const string FunnelSkip3 = "12_SKIP3";

	/// <summary>
	/// 1 - 던전1 완료
	/// </summary>
	public const string FunnelDungeonResult100020 = "13_Quest1_Complete";

	/// <summary>
	/// 1 - 던전2 시작
	/// </summary>
	public const string FunnelEnterDungeon100030 = "14_Island2_Start";

	/// <summary>
	/// SKIP 버튼 클릭 4 (전투 스토리 스킵)
	/// </summary>
	public const string FunnelSkip4 = "15_SKIP4";

	/// <summary>
	/// 1 - 던전2 종료
	/// </summary>
	public const string FunnelDungeonResult100030 = "16_Island2_Complete";

	/// <summary>
	/// 1- 던전3 시작
	/// </summary>
	public const string FunnelEnterDungeon100040 = "17_Island3_Start";

	/// <summary>
	/// SKIP 버튼 클릭 5
	/// </summary>
	public const string FunnelSkip5 = "18_SKIP5";

	/// <summary>
	/// 1 - 던전3 종료
	/// </summary>
	public const string FunnelDungeonResult100040 = "19_Quest2_Complete";


	/// <summary>
	/// 1 - 2 전투1-1 스테이지 시작
	/// </summary>
	public const string FunnelEnterDungeon101010 = "20_1-1Stage_Start";

	/// <summary>
	/// 1 - 2 전투1-1 스테이지 종료
	/// </summary>
	public const string FunnelDungeonResult101010 = "21_1-1Stage_Complete";

	/// <summary>
	/// 1 - 2 전투1-2 스테이지 시작
	/// </summary>
	public const string FunnelEnterDungeon101130 = "22_1-2Stage_Start";

	/// <summary>
	/// 1 - 2 전투1-2 스테이지 종료
	/// </summary>
	public const string FunnelDungeonResult101130 = "23_1-2Stage_Complete";



	/// <summary>
	/// 1 - 2 전투1-3 스테이지 시작
	/// </summary>
	public const string FunnelEnterDungeon101020 = "24_1-3Stage_Start";

	/// <summary>
	/// 1 - 2 전투1-3 스테이지 종료
	/// </summary>
	public const string FunnelDungeonResult101020 = "25_1-3Stage_Complete";


	/// <summary>
	/// 1 - 2 전투1-4 스테이지 시작
	/// </summary>
	public const string FunnelEnterDungeon101030 = "26_1-4Stage_Start";

	/// <summary>
	/// 1- 2전투1-4 스테이지 종료
	/// </summary>
	public const string FunnelDungeonResult101030 = "27_1-4Stage_Complete";


	/// <summary>
	/// 1-2 1-5 스테이지 시작
	/// </summary>
	public const string FunnelEnterDungeon101040 = "28_1-5Stage_Start";

	/// <summary>
	/// 1-2 1-5스테이지 종료
	/// </summary>
	public const string FunnelDungeonResult101040 = "29_1-5Stage_Complete";

	/// <summary>
	/// In hex, each value reads as the digits in its name, for example 1048592 is 0x100010. They
	/// should match the dungeon ids of the stages they track.
	/// </summary>
	public const int FunnelDungeon100010 = 1048592;
	public const int FunnelDungeon100020 = 1048608;
	public const int FunnelDungeon100030 = 1048624;
	public const int FunnelDungeon100040 = 1048640;


	public const int FunnelDungeon101010 = 1052688;
	public const int FunnelDungeon101020 = 1052704;
	public const int FunnelDungeon101030 = 1052720;
	public const int FunnelDungeon101040 = 1052736;
	public const int FunnelDungeon101130 = 1052976;
	
	public const string FunnelGuildQuestRookey = "신규_가이드 퀘스트";
	public const string FunnelGuildQuest = "전체_가이드 퀘스트";
	private const string FunnelCategoryShop = "구매 퍼널";
	private const string FunnelPackageShopOpenGUI		= "퍼널_01_팝업창 호출";
	public const string FunnelPackageShopSelect		= "퍼널_02_상품선택";
	public const string FunnelPackageShopIAPPopup		= "퍼널_03_인앱구매창";
	public const string FunnelPackageShopCompletePurchase		= "퍼널_04_구매 완료";
	public const string FunnelNameShopID				= "상품 ID";

	private const string CategoryGame = "게임";
	private const string CategoryNurther = "육성";
	private const string CategoryItem = "아이템";
	private const string CategoryGold = "골드";
	private const string CategoryCash = "수정";
	private const string CategoryFriendship = "우정포인트";
	private const string CategorySocial = "소셜";
	private const string ValueLordLevel = "유저 레벨";
	private const string ValueOptainCost = "획득 비용";
	private const string ValueConsumeCost = "소모 비용";
	private const string ValueAddCount = "획득 갯수";

}


public partial class GameStatistics
{
	/// <summary>
	/// Every reporting method in this class has an empty body, so calling one records nothing.
	/// </summary>
	public void ReadyToLobby(){}

	public void LordLevel()
	{
	}

	public void FriendCount()
	{
	}

	// PVP 랭킹
	public void PVPRanking()
	{
	}


	// 던전 진행도
	public void DungeonClear()
	{
	}

	// 재화 획득 재화 사용
	public void Cash(string route, int optainCash)
	{
	}

	public void CashConsume(string route,string shop_code, int consumeCash)
	{
	}

	// Gold
	public void Gold(string route, int optainGold)
	{
	}

	public void Manastone(string route, int optainManastone)
	{
	}

	public void Coin(string route,int optainCoin, string shopName = null)
	{
	}

	// Friend Point
	public void Friendship(MailSendType mailSendType, int optainFriendship)
	{
	}

	public void Friendship(string route, int optainFriendship)
	{
	}

	// 소유물 획득 소진
	public void OptainCreature(string route, InventoryCreatureData invenCreature)
	{
	}
	public void OptainMonster(string route, MonsterInfo monsterInfo)
	{
	}

	public void RemoveMonster(string route,List<InventoryMonsterData> monsters)
	{
	}
	public void OptainEquipment(string route, EquipmentInfo equipment)
	{
	}
	public void OptainRune(string route, RuneInfo rune)
	{
	}

	public void RemoveEquipment(string route, List<InventoryRuneData> runes)
	{
	}
	public void RemoveEquipment(string route, List<InventoryEquipmentData> equipments)
	{
	}


	// 환생
	public void Rebirth(InventoryCreatureData invenCreature)
	{
	}

	// 한계돌파
	public void LimitBreak(InventoryCreatureData invenCreature)
	{
	}

	//강화 // 개조
	public void CreatureUpgrade(InventoryCreatureData invenCreature, PotentialData beborePotential, List<PotentialData> afterPotential)
	{
	}

	// 강화
	public void PotentialUnlockSlot(int creatureGrade, int slotNumber)
	{
	}

	// 강화
	public void PotentialLevelUpSlot(int potentialPhase, int slotNumber)
	{
	}

	// 합성
	public void EXPCompose(InventoryCreatureData invenCreature)
	{
	}

	// 강화
	public void UpgradeEquipment(InventoryEquipmentData equipmentData, bool isSuccess, bool isUseSpecialMaterial)
	{
	}

	// 강화
	public void UpgradeRune(InventoryRuneData RuneData, bool isSuccess)
	{
	}

	/// <summary>
	/// ContentsSmelt 제련
	/// ContentsSmeltEquipment 장비 제련
	/// </summary>
	/// <param name="equipmentData"></param>
	public void SmeltEquipment(InventoryEquipmentData equipmentData)
	{
	}

	public void EquipmentOptionChange(InventoryEquipmentData equipmentData)
	{
	}


	// 원정대
	public void StartExpedition(int mercenaryCount, string regionCode)
	{
	}
	public void RewardExpedition(int regionID,bool useCash)
	{
	}



	// 원정대
	public void ExpeditionLevelUp()
	{
	}


	public void OpenMastery(int lordMasteryID, int lordMasterLevel)
	{
	}

	public void RemoveFriend(int friendLordLevel)
	{
	}

	// PVP
	public void PVPResult(bool isRevenge, bool isWin, int pvpRanking, int honorPoint, List<InventoryCreatureData> creatures)
	{
	}

	// 업적
	public void AchievementComplete(int acievementID)
	{
	}


	/// <summary>
	/// 스태미나 포선 사용
	/// </summary>
	public void StaminaRecharge(string route)
	{
	}
	public void PVPStaminaCharging(string route)
	{
	}
	public void CoocooDungeon()
	{
	}

	// 매나스톤
	public void LaboratoryRewardManastone(int flaskLevel){
	}
	// 골드
	public void LaboratoryRewardGold(int flaskLevel){
	}
	// 스태미나
	public void LaboratoryRewardStamina(int flaskLevel){
	}

	public void DimenstionBreakClear(int stageNumber)
	{
	}
	
	public void OptainGene(string geneCode)
	{
	}
}

//####PACKAGE SHOP###
public partial class GameStatistics
{
	/// <summary>
	/// 패키지 상점 오픈 로그 
	/// </summary>
	/// <param name="popupID">Popup ID.</param>
	/// <param name="isAutoOpen">If set to <c>true</c>, 팝업되었는지.</param>
	public void PackageShopOpen(string popupID, bool isAutoOpen)
	{
	}
	
	public void PackageShop(string eventName, string shopCode)
	{
	}
}



//####Login 관련 (segment)###
public partial class GameStatistics
{
	public float loginLatency;

	/// <summary>
	/// Leaves loginLatency unchanged. The field is never written in the shown code.
	/// </summary>
	public void LoginRatency(float elapsedTime)
	{
	}
	//----
}

//####GuildQuest Event (event)####
public partial class GameStatistics
{
	public void SendFunnelGuildQuest(int questSubID)
	{
	}
	
}

//anlytics v 4------------
public partial class GameStatistics
{
	public void SendFunnel(string funnelName)
	{
	}

	void  SendFunnelV4(string funnelName)
	{
	}

	public void SendPurchaseResult(string shopCode, double price, string orderId)
	{
	}

	public bool IsPackageShopFunnel(int shopId)
	{
		ShopData shopData = ShopDataManager.GetData(shopId);
		// A shop is part of a package funnel only if it has a valid packageGroupid that is also
		// found in the package popup table. A missing shop or an invalid id returns false.
		if (shopData == null || Global.IsInvalidValue(shopData.packageGroupid)) return false;

		var packageGroupData = PackagePopUpTableManager.GetData(shopData.packageGroupid);
		return packageGroupData != null;
	}
}
