/*
 * Runs the gacha reveal on a capsule machine object. SetDirectionInfo stores the result list and
 * the machine object, opens the Gacha window and wires its completion and repurchase events, then
 * places a clickable arrow effect under the gacha camera's first child. Clicking the arrow plays
 * the machine animation and schedules one marble spit per configured delay. After the last spit, a
 * further delay passes before the window is told the animation finished. Completion restores the
 * GUIs hidden for the direction and ends it in GachaManager. Repurchase checks price, inventory
 * space and purchase limits, then shows a confirm box whose OK raises OnRepurchasedEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaDirector : MonoBehaviour
{
    [SerializeField]
    private float spitCapsuleOneTime;
    [SerializeField]
    private float[] spitCapsuleTenTime;

    [SerializeField]
    private GameObject _marbleSpawnParent;

    [SerializeField]
    private float openMouthSoundDelayTime;
    /// <summary>
    /// Played by OnPlayBoundSound after openMouthSoundDelayTime; None skips the sound but the delay
    /// still runs.
    /// </summary>
    [SerializeField]
    private UISoundType openMouthSoundType = UISoundType.None;

    [SerializeField]
    private float secondSceneDelayTime;

    /// <summary>
    /// SetDirectionInfo replaces this with the caller's list reference, so changes the caller makes
    /// to that list are seen here and in the window.
    /// </summary>
    private System.Collections.Generic.List<GachaResultItem> _gachaResultItemList = new System.Collections.Generic.List<GachaResultItem>();
    private GameObject coocooGameObject;
    private GachaDirectGUI  gachaDirectGUI;

    public delegate void RepurchasedHandler();
    /// <summary>
    /// Raised only from OnResultRepurchase, when the repurchase confirm box returns OK.
    /// </summary>
    public event RepurchasedHandler OnRepurchasedEvent;

    public GameObject marbleSpawnParent
    {
        get { return _marbleSpawnParent; }
    }

    public System.Collections.Generic.List<GachaResultItem> gachaResultItemList
    {
        get {return _gachaResultItemList;}
    }

    /// <summary>
    /// Detaches gacha events from whichever shop window opened this direction; any other caller
    /// window type does nothing.
    /// </summary>
    private void OnDestroy()
    {
        if (GUIManager.instance != null)
        {
            if(GetCallerWindowType() == WindowType.GachaShop)
            {
                GachaShopGUI gachaShopGUI = GUIManager.instance.GetWindow(WindowType.GachaShop) as GachaShopGUI;
                if (gachaShopGUI != null)
                   gachaShopGUI.RemoveGachGUIEvnet();
            }
            else if(GetCallerWindowType() == WindowType.NormalShop)
            {
                NormalShopGUI gachaShopGUI = GUIManager.instance.GetWindow(WindowType.NormalShop) as NormalShopGUI;
                if (gachaShopGUI != null)
                    gachaShopGUI.RemoveGachGUIEvnet();
            }
        }

    }

    /// <summary>
    /// Order matters: the machine object and item list must be stored before InitSetupCooGo, which
    /// reads both.
    /// </summary>
    public void SetDirectionInfo(WindowType callerWindowType, System.Collections.Generic.List<GachaResultItem> gachaItemList, GameObject coocooObject, RepurchasedHandler repurchasedHandler)
    {
        this.coocooGameObject = coocooObject;

        this._gachaResultItemList = gachaItemList;

        this.InitSetupCooGo(callerWindowType);

        ShowArrowMark(GachaManager.instance.camearaObj.transform.GetChild(0));

        if (repurchasedHandler != null)
        {
            // Removing before adding keeps the same handler subscribed once even if
            // SetDirectionInfo runs again with it.
            this.OnRepurchasedEvent -= repurchasedHandler;
            this.OnRepurchasedEvent += repurchasedHandler;
        }
    }


    // 옆에 징표 누르면 연출됨
    private void ShowArrowMark(Transform parentTran)
    {
        // If the effect cannot be played, no arrow appears and nothing here starts the animation.
        GameObject goArrowEffect = EffectManager.PlayEffect(EffectId.ShopArrowButton, null);
        if(goArrowEffect == null)
           return;

       
        Transform trnCicleEffect = goArrowEffect.transform;

        trnCicleEffect.parent = parentTran;
        // Placed at a fixed offset in the camera child's local space with neutral rotation and
        // unit scale.
        trnCicleEffect.localPosition = new Vector3(-500f, -1250f, -2000f);
        trnCicleEffect.localRotation = Quaternion.identity;
        trnCicleEffect.localScale = Vector3.one;

        UIButton uiButton = goArrowEffect.GetComponent<UIButton>();
        // A UIButton is added when missing so the effect reacts to clicks.
        if(uiButton == null)
            uiButton = goArrowEffect.AddComponent<UIButton>();

        // Remove-then-add avoids stacking click handlers when the same effect object is handed out
        // again.
        UIEventListener.Get(goArrowEffect).onClick -= OnStartAniEvent;
        UIEventListener.Get(goArrowEffect).onClick += OnStartAniEvent;

        goArrowEffect.SetActive(true);
    }

    private void InitSetupCooGo(WindowType callerWindowType)
    {
        // Stops the machine so it stays still until the arrow is clicked.
        this.coocooGameObject.animation.Stop();

        TutorialGUIManager tutorialGUIManager = GUIManager.instance.tutorialGUIManager;
        if (tutorialGUIManager.IsEnableSkipButton() == true)
        {
            TutorialSkipButton tutorialSkipButton = tutorialGUIManager.tutorialUISkipButton;
            if(tutorialSkipButton != null)
            {
                tutorialSkipButton.RemoveInputControllerEvent();
            }
        }

        // The window receives the results and caller type; its complete and repurchase events
        // route back to OnCompleteEquipGaCha and OnRepurchasedItems.
        gachaDirectGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.Gacha) as GachaDirectGUI;

        gachaDirectGUI.SetShopData(callerWindowType, this._gachaResultItemList);
        gachaDirectGUI.OnGuiCompleteGachaEvent -= OnCompleteEquipGaCha;
        gachaDirectGUI.OnGuiCompleteGachaEvent += OnCompleteEquipGaCha;
        gachaDirectGUI.OnGuiRePurchasedEvent -= OnRepurchasedItems;
        gachaDirectGUI.OnGuiRePurchasedEvent += OnRepurchasedItems;

        gachaDirectGUI.SetFindAniTenObj(this.coocooGameObject.transform);
        // Called with true here and with false in StartAnimation once the machine animation
        // starts.
        gachaDirectGUI.SetFindffectObj(this.coocooGameObject.transform, true);

        Animation aniEquipCoco = this.coocooGameObject.animation;
        AnimationClip aniClipEquipCoco = aniEquipCoco.clip;
        aniEquipCoco.Stop();
        // Rewinds the default clip to time 0 so the later Play starts from the beginning.
        aniEquipCoco[aniClipEquipCoco.name].time = 0;

    }

    // 이펙트
    private void StartAnimation()
    {
        // 코코 상자
        StartCoroutine(OnPlayBoundSound());

        // One-pull types, including RainbowMultipleCapsule, schedule one spit marked as last. Ten
        // types schedule one spit per result. Any other type spits nothing, so OnCompleteSpit is
        // never reached from here.
        switch (GachaManager.instance.gachaDirectionType)
        {
         case GachaDirectionType.FriendshipOnce :   
         case GachaDirectionType.GoldOnce  :
         case GachaDirectionType.RainbowOnce:
         case GachaDirectionType.NoblesseGoldOnce:
         case GachaDirectionType.NoblesseBlackOnce:
         case GachaDirectionType.RainbowMultipleCapsule:
            StartCoroutine(OnSpitMarbles(spitCapsuleOneTime,true));
            break;
         case GachaDirectionType.FriendshipTenth:
         case GachaDirectionType.GoldTenth:
         case GachaDirectionType.RainbowTenth:
         case GachaDirectionType.NoblesseGoldTen:
         case GachaDirectionType.NoblesseBlackTen:
            // All coroutines start in the same frame, so each delay counts from the click, not
            // from the previous spit. With 10 results only i = 9 gets IsLastMarble. Completion is
            // therefore keyed to the last index, not to the longest delay.
            for (int i = 0; i < gachaResultItemList.Count; i++)
            {
                bool IsLastMarble = false;
                if ((i + 1) >= gachaResultItemList.Count)
                    IsLastMarble = true;

                StartCoroutine(OnSpitMarbles(spitCapsuleTenTime[i], IsLastMarble));
            }
            break;
         default:
            break;
        }

         // The animation starts in the same frame the spit coroutines begin their waits.
         this.coocooGameObject.animation.Play();
         gachaDirectGUI.SetFindffectObj(this.coocooGameObject.transform, false);
    }

    public WindowType GetCallerWindowType()
    {
        // Read from the window set in InitSetupCooGo, so it depends on SetDirectionInfo having
        // run.
        return gachaDirectGUI.callerWindowType;
    }

    /// <summary>
    /// Hides the arrow and unsubscribes, so one arrow can start the animation only once.
    /// </summary>
    private void OnStartAniEvent(GameObject go)
    {
        SoundManager.PlaySFX(UISoundType.CooCooClickButton, go);
        go.SetActive(false);
        UIEventListener.Get(go).onClick -= OnStartAniEvent;
        this.StartAnimation();
    }


    /// <summary>
    /// Each call spits one marble via the window after its own delay; only the call flagged last
    /// starts the completion wait.
    /// </summary>
    private IEnumerator OnSpitMarbles(float delayTime, bool isLastMarble)
    {
        yield return new WaitForSeconds(delayTime);
        gachaDirectGUI.SplitMarble();

        if (isLastMarble)
            StartCoroutine(OnCompleteSpit());
    }

    private IEnumerator OnPlayBoundSound()
    {
        yield return new WaitForSeconds(openMouthSoundDelayTime);
        if(openMouthSoundType != UISoundType.None)
            SoundManager.PlaySFX(openMouthSoundType, base.gameObject);
    }
    /// <summary>
    /// Runs once per direction, started by the last marble's coroutine.
    /// </summary>
    private IEnumerator OnCompleteSpit()
    {
        yield return new WaitForSeconds(secondSceneDelayTime);
        gachaDirectGUI.OnCompletedAnimation();
    }

    public void CompleteEquipGaCha()
    {
        // Exits through the window's exit-button handler, passing no sender object.
        gachaDirectGUI.OnExitButton(null);
    }

    /// <summary>
    /// Also passed to IsEnablePurchasePrice as its callback in OnRepurchasedItems.
    /// </summary>
    private void OnCompleteEquipGaCha()
    {
        // Off시킨 Gui들 다시 켜주는 것
        if (GUIManager.instance.isActiveOffDirect)
        {
            GUIManager.instance.SetActiveForDirect(true);
        }

        GachaManager.instance.EndDirection();
    }


    /// <summary>
    /// Checks run in order: affordability, equipment space, then monster space (only for ShopData
    /// with a valid friendPrice). The first failure returns without a dialog; otherwise a confirm
    /// box is built from the limit type. ShopData is used when present, otherwise the contents-shop
    /// data.
    /// </summary>
    public void OnRepurchasedItems()
    {
        string messgameStr = null;
        ShopData currentShopData = GachaManager.instance.currentShopData;
        ShopContentsData currentShopContentsData = GachaManager.instance.currentShopContentsData;
        if (currentShopData != null)
        {
            // 가격 체크.
            if (ShopManager.instance.IsEnablePurchasePrice(currentShopData, OnCompleteEquipGaCha) == false)
                return;
        }
        else
        {
            // Checked for a quantity of 1.
            if (!ContentsShopManager.instance.IsEnablePurchase(currentShopContentsData, 1, true))
                return;
        }

        // 아이템 수량 체크.
        if (ShopManager.instance.IsCanPurchaseEquipment(false) == false)
        {
            // A full equipment inventory stops the repurchase with a client alarm for either shop
            // source.
            AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL);
            return;
        }
        
        if (currentShopData != null)
        {
            if (Global.IsValidValue(currentShopData.friendPrice))
            {
                if (ShopManager.instance.IsCanPurchaseMonster() == false)
                {
                    AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_MONSTER_INVEN_FULL);
                    return;
                }
            }
        }

        // 재구매 확인.
        LimitCountPeriodType limitCountType = LimitCountPeriodType.None;
        // These defaults are always overwritten by one of the two branches below.
        string shopName = string.Empty; int buyCount = 0; int limitCount = 0;
        if (currentShopData != null) 
        {
            limitCountType = (LimitCountPeriodType)currentShopData.purchaselimittype;
            shopName = currentShopData.name;
            buyCount = LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, currentShopData.shopId);
            limitCount = currentShopData.purchasecountperlimit;
        }
        else //ContentsShop
        {
            limitCountType = (LimitCountPeriodType)currentShopContentsData.purchaselimittype;
            shopName = currentShopContentsData.name;
            buyCount = LimitCountManager.instance.GetLimitCount(LimitCountType.ShopPurchaseCount, currentShopContentsData.shopId);
            limitCount = currentShopContentsData.purchasecountperlimit;
        }

        // None shows only the shop name. Daily and any other period type also show bought and
        // limit counts; for example, 2 bought of 5 formats as (shopName, 2, 5).
        switch (limitCountType)
        {
            case LimitCountPeriodType.None: messgameStr = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), shopName); break;
            case LimitCountPeriodType.Daily: messgameStr = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyDailyLimitCount), shopName, buyCount, limitCount); break;
            default: messgameStr = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyPeriodLimitCount), shopName, buyCount, limitCount); break;
        }
        // The price text and item sprite come from values ShopManager holds; the answer goes to
        // OnResultRepurchase.
        ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnResultRepurchase, messgameStr
            , ShopManager.instance.temporyPriceText, string.Empty, ShopManager.instance.temporyItemSprietName);
    }

    private void OnResultRepurchase(MessageBoxResult result)
    {
        // Cancel or any other non-OK result is ignored.
        if (result.resultType != MessageBoxResultType.OK)
            return;

        if (OnRepurchasedEvent != null)
            OnRepurchasedEvent();
    }
}
