/*
 * One revealed marble that shows a single gacha result. SetupGachaData places it, creates a reward
 * icon once, fills it by resource type, subscribes to the window's collider event and shows the
 * item name on a raised panel depth. Start hooks the first scale tween's completion to report
 * marbleIndex through OnStartMove, and after fShowTextTime shows showParents and raises
 * OnCompleteActEvent. StartMove tweens the marble once onto its parent's origin. CompletionAction
 * then lowers the depth, hides the label, enables press-to-detail and starts the idle effect once.
 * The window's collider event enables the marble's BoxCollider a single time.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// 마블 애니매이션이 끝나고 활성화 되는 마블.
/// </summary>
public class GachaIcon : MonoBehaviour 
{
    /// <summary>
    /// Created on the first SetupGachaData and reused on later calls, which only change what it
    /// shows.
    /// </summary>
    private RewardIcon resultGachaIcon;

    [SerializeField]
    private GameObject equipIconParent;

    [SerializeField]
    private UILabel uiLabel;

    //스캐터 이펙트 시 아이콘 붙어있는 곳
    [SerializeField]
    private Transform gatherParentTrans;

	//천장까기 외곽이펙트
	[SerializeField]
	private GameObject[] gradeStarMark;

	[SerializeField]
	private GameObject[] showParents; //장비명 + 상시회복 + 스탯이펙트 활성화\\

	[SerializeField]
	private float fShowTextTime;

    private GachaResultItem gachaResultItem;
	public delegate void DelegateEventComplete();

	public event DelegateEventComplete OnCompleteActEvent;


    public delegate void DelegateTouchIcon(GachaResultItem gachaResultItem);
    public event DelegateTouchIcon DelegateTouchIconEvent;
    public delegate void DelegateStartMove(int marbleIndex);
    public event DelegateStartMove OnStartMove;

    [SerializeField]
    private TweenScale[] tweenScales;

    private UIPanel goUIPanel;

    private GachaDirectGUI gachaManager;

    /// <summary>
    /// Ensures CreateTwinkleEffect plays its effect at most once per instance.
    /// </summary>
    private bool IsOnceEffect = false;

    private int _marbleIndex;
    /// <summary>
    /// Makes StartMove start its tween only on the first call.
    /// </summary>
    private bool isStartMove;
    public int marbleIndex
    {
        get { return _marbleIndex; }
        set { _marbleIndex = value; }
    }

    /// <summary>
    /// Closes the window's detail popup when this marble is disabled while the popup is open.
    /// </summary>
    void OnDisable()
    {
        if (this.gachaManager != null && this.gachaManager.uiDeatilPopup != null)
        {
            if( gachaManager.uiDeatilPopup.isOpened == true)
                gachaManager.uiDeatilPopup.CloseWindow();
        }
    }

    // gachaMgr == 마블의 상위 클래스(Script)
    // GachResultItem == 아이템 정보(이름, 아이콘)
    // 해당 데이터에 따른 마블 생김새 세팅
    public void SetupGachaData(GachaDirectGUI gachaMgr, GachaResultItem resultItem, Transform parTrans, bool IsMove)
    {
        // Enables and resets only the first scale tween; its completion, hooked in Start, raises
        // OnStartMove.
        TweenScaleAction(0);

        Transform trnObj = this.transform;
        // Unity keeps world position when parent changes, so the marble ends at parTrans's parent
        // origin but is parented to parTrans. If parTrans sits at local (100,0,0) with no rotation
        // or scale, the marble's local position becomes (-100,0,0), and StartMove later tweens it
        // to zero.
        trnObj.parent = parTrans.parent;
        trnObj.localPosition = Vector3.zero;
        trnObj.localScale = Vector3.one;
        trnObj.parent = parTrans;

        gachaResultItem = resultItem;

        if (resultGachaIcon == null)
        {
            // 해당 정보들에 맞춰 마블 껍질의 종류가 달라짐
            WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
            RewardIcon iconPrefab = widgetPrefabs.rewardIconPrefab;
            resultGachaIcon = Object.Instantiate(iconPrefab) as RewardIcon;

            UtilFunc.SetTransform(resultGachaIcon.gameObject, this.equipIconParent.transform, widgetPrefabs.itemIconPrefab.transform);
            resultGachaIcon.transform.localPosition = Vector3.zero;
            resultGachaIcon.gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            // The icon's own collider is destroyed.
            GameObject.Destroy(resultGachaIcon.GetComponent<BoxCollider>());
        }

        // Gold, Manastone and Stamina are mapped to a RewardType and shown as a cost; any other
        // resource type leaves the icon as it was.
        switch (this.gachaResultItem.serverResourceType)
        {
            case ServerResourceType.Equipment:
                this.resultGachaIcon.ShowIconAsEquipment(this.gachaResultItem.inventoryEquip.dataId, true, this.gachaResultItem.inventoryEquip.instanceId);
                break;
            case ServerResourceType.Monster:
                this.resultGachaIcon.ShowIconAsMonster(this.gachaResultItem.inventoryMonster.dataId, true, this.gachaResultItem.inventoryMonster.instanceId, -1);
                break;
            case ServerResourceType.Item:
                this.resultGachaIcon.ShowIconAsItem(this.gachaResultItem.inventoryItem.data, this.gachaResultItem.count, true, false, true, false, false);
                break;
            case ServerResourceType.Gold: // 임시. 재화는 소숫점 표시 불가
            case ServerResourceType.Manastone:
            case ServerResourceType.Stamina:
                RewardType rewardType = EnumFunctions.instance.GetRewardType(this.gachaResultItem.serverResourceType);
                this.resultGachaIcon.ShowIconAsCost(rewardType, this.gachaResultItem.count, true, true, false, true);
                break;
            default:
                break;
        }

        gachaManager = gachaMgr;
        gachaManager.OnOnColliderEvent -= this.OnBoxCollider;
        // Remove-then-add keeps one subscription when the same marble is set up again.
        gachaManager.OnOnColliderEvent += this.OnBoxCollider; // 아이콘의 Colldier Ready or Non면 계속 도는 현상을 제거

        goUIPanel = gameObject.GetComponent<UIPanel>();
        // Raised here and reset to 0 in CompletionAction once the marble has moved.
        goUIPanel.depth = 30;

        InAnimationShowStarMarks((int)this.gachaResultItem.equipQuality, this.gachaResultItem.itemName);
    }

	// 외곽 별 표시 추가
	private void InAnimationShowStarMarks(int grade, string ItemName, bool IsShowStarMark = false)
	{
		for (int i = 0; i < this.gradeStarMark.Length; i++)
		{
			// Every mark is switched off first, and each case below sets marks to IsShowStarMark.
			this.gradeStarMark[i].SetActive(false);
		}

        this.resultGachaIcon.gameObject.SetActive(true);

		// equipQuality 테이블
		switch (this.gachaResultItem.equipQuality)
		{
			// Rare touches indices 4 and 5 and the default case touches index 1, so gradeStarMark
			// needs at least six entries.
			case EquipQuality.Rare:
		        this.gradeStarMark[4].SetActive(IsShowStarMark);
                this.gradeStarMark[5].SetActive(IsShowStarMark);
                break;
			case EquipQuality.Epic:
                for (int i = 0; i < this.gradeStarMark.Length; i++)
                {
                    this.gradeStarMark[i].SetActive(IsShowStarMark);
                }
                break;
			case EquipQuality.Unique:
			    for (int i = 0; i < this.gradeStarMark.Length; i++)
                {
                    this.gradeStarMark[i].SetActive(IsShowStarMark);
                }
                break;
			case EquipQuality.Legend:
			    for (int i = 0; i < this.gradeStarMark.Length; i++)
                {
                    this.gradeStarMark[i].SetActive(IsShowStarMark);
                }
                break;
			default:
				this.gradeStarMark[1].SetActive(IsShowStarMark);
				break;
		}

        this.uiLabel.text = ItemName;
        this.uiLabel.gameObject.SetActive(true);
	}

    /// <summary>
    /// Runs after the StartMove tween finishes, switching the marble from its reveal state to an
    /// idle, pressable icon.
    /// </summary>
    private void CompletionAction()
    {
        goUIPanel.depth = 0;

        this.uiLabel.gameObject.SetActive(false);

        this.resultGachaIcon.gameObject.SetActive(true);
        UIEventListener.Get(gameObject).onPress -= OnShowDetail;
        UIEventListener.Get(gameObject).onPress += OnShowDetail;

        this.CreateTwinkleEffect();
    }

    /// <summary>
    /// Enables only the tween at iStartIdx and restarts it. For example, 1 plays the press tween
    /// and disables tween 0.
    /// </summary>
    private void TweenScaleAction(int iStartIdx)
    {
        for (int i = 0; i < tweenScales.Length; i++)
        {
            if (i == iStartIdx)
            {
                tweenScales[i].enabled = true;
                tweenScales[i].ResetToBeginning();
            }
            else
                tweenScales[i].enabled = false;
        }
    }

    public void StartMove()
    {
        if (isStartMove)
            return;

        isStartMove = true;

        // A 0.1-second linear move to the parent's origin at unit scale, ending in
        // OnCollectedStatMarks.
        HOTween.To(this.transform, 0.1f, new TweenParms()
			.Prop("localPosition", Vector3.zero)
            .Prop("localScale", Vector3.one)
            .Ease(EaseType.Linear)
            .OnComplete(this.OnCollectedStatMarks));
    }

    private void OnStartMarkHide(TweenEvent tweenEvent)
    {
        // 함수 대리자를 통해 UnityEngine.Object를 받아옴, 즉 GameObject

        if (tweenEvent.parms != null && tweenEvent.parms.Length == 1)
        {
            GameObject goTarget = tweenEvent.parms[0] as GameObject;
            if(goTarget != null)
               UtilFunc.Destroy(goTarget);
        }

        CreateTwinkleEffect();
    }

    // Idle 이펙트
    private void CreateTwinkleEffect()
    {
        // Guard set before playing, so later calls from CompletionAction or OnStartMarkHide do
        // nothing.
        if (IsOnceEffect)
            return;

        IsOnceEffect = true;
        if (gachaResultItem.equipQuality <= EquipQuality.Epic)
        {
            EffectManager.PlayUIEffect(EffectId.GachIconEffectNormal, this.gameObject, true);
        }
        else
        {
            EffectManager.PlayUIEffect(EffectId.GachIconEffectNormal, this.gameObject, true);
        }
    }

    private void OnCollectedStatMarks()
	{
        this.CompletionAction();
    }

    // Tween이 완료되면 이벤트에 이 메소드 붙음
	public void OnCompleteTween()
	{
		OnStartMove(marbleIndex);
	}

    private void OnBoxCollider()
    {
        // Unsubscribes first, so the collider is enabled once per subscription made in
        // SetupGachaData.
        gachaManager.OnOnColliderEvent -= OnBoxCollider;
        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
        boxCollider.enabled = true;
    }

    public void OnShowDetail(GameObject go, bool isPressed)
    {
        // Only the press-down edge acts; release is ignored. It reports the item to listeners,
        // plays the second scale tween and a popup touch sound.
        if (isPressed)
        {
            if (DelegateTouchIconEvent != null)
                DelegateTouchIconEvent(gachaResultItem);
            TweenScaleAction(1);
            SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        }
    }

	// Use this for initialization
	private void Start () 
	{
        // Indexes element 0, so tweenScales must have at least one entry.
        if(tweenScales[0] != null)
        {
            tweenScales[0].OnCompleteEvent -= OnCompleteTween;
            tweenScales[0].OnCompleteEvent += OnCompleteTween;
        }

		if (showParents != null) 
		{
			for (int i = 0; i < showParents.Length; i++)
			{
				// The name and stat objects start hidden and are shown together by ShowTextMark
				// after fShowTextTime.
				showParents[i].SetActive(false);
			}
			StartCoroutine(ShowTextMark());
		}
        
	}

	private IEnumerator ShowTextMark()
	{
		yield return new WaitForSeconds(fShowTextTime);
		for (int i = 0; i < showParents.Length; i++) 
		{
			showParents[i].SetActive(true);
		}
		if (OnCompleteActEvent != null) 
		{
			OnCompleteActEvent();
		}
	}
}
