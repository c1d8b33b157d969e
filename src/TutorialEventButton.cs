/*
 * Places a tutorial overlay button on top of a target UI control and passes a tap on it to that
 * control. SetEventGameObject parents the overlay to the target, raises the overlay panel depth
 * while saving the old depth, can disable the target's collider, and shows a fade hole around the
 * target. ButtonFillAction activates the overlay and sizes and places its own collider for the
 * action pattern. OnClick, reached from a back-button press or a tap, turns the target's collider
 * back on and calls the target's onClick if requested. It then sets IsClicked for callers to poll
 * and calls EventButtonInit, which moves the overlay back under the tutorial GUI manager and hides
 * it.
 */
using UnityEngine;

public class TutorialEventButton : MonoBehaviour
{
    private UIButton	uiButton;
    private BoxCollider boxCollider;
    private Color restoreHover;
    private Color restorePressed;
    /// <summary>
    /// Fade view found or added on the tutorial fade-hole object; it is looked up once and kept.
    /// </summary>
    private TutorialFadeView focueFadeView;
    /// <summary>
    /// True while OnBackButtonClick is pushed on the InputController popup stack, so OnClick knows
    /// to remove it.
    /// </summary>
    private bool isRegisterEvent;

    private UISprite sprite;

    /// <summary>
    /// Target control the overlay sits on and forwards clicks to; null while no target is set.
    /// </summary>
    private GameObject SelectedButtonGo;
    /// <summary>
    /// Panel depth to restore in EventButtonInit; -1 means none was saved. A fresh instance holds
    /// 0, so 0 is restored when no depth was ever saved.
    /// </summary>
    private int restorePanelDepth;

    /// <summary>
    /// When true, OnClick calls the target's onClick; when false it only records the click.
    /// </summary>
    private bool IsActEvent = false;

    public bool IsClicked { get; private set; }

    public bool HasSelctedButton
    {
        get { return (SelectedButtonGo == null) ? false : true; }
    }

	/// <summary>
	/// Undoes SetEventGameObject: clears the manager's selection, puts the overlay back under the
	/// tutorial GUI manager at the origin with unit scale, and hides it along with the fade view.
	/// </summary>
	private void EventButtonInit()
    {
        TutorialManager.instance.SetSelectedButton(null);

        transform.parent = GUIManager.instance.tutorialGUIManager.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        IsActEvent = false;
        SelectedButtonGo = null;
        gameObject.SetActive(false);

        if (restorePanelDepth != -1)
        {
            var uiPanelRestore = gameObject.GetComponent<UIPanel>();
            uiPanelRestore.depth = restorePanelDepth;
        }

        if (focueFadeView != null)
        {
            focueFadeView.gameObject.SetActive(false);
        }
    }
   

    public void InitButtonClick()
    {
        IsClicked = false;
    }

    /// <summary>
    /// Components are looked up once; hover and pressed colors are saved on the first UIButton
    /// lookup. Assumes a BoxCollider is present, since it is enabled without a null check.
    /// </summary>
    public void ButtonFillAction(TutorialActionBtnPhase pattern)
    {
        if (sprite == null)
        {
            sprite = gameObject.GetComponent<UISprite>();
        }
        if (boxCollider == null)
        {
            boxCollider = gameObject.GetComponent<BoxCollider>();
        }
        if (uiButton == null)
        {
            uiButton = gameObject.GetComponent<UIButton>();

            if (uiButton != null)
            {
                restoreHover = uiButton.hover;
                restorePressed = uiButton.pressed;
            }
        }
      
        IsClicked = false;
        gameObject.SetActive(true);
        // Must run after the lookups above, because it writes to boxCollider and uiButton.
        SetButtonColliderRange(pattern);
        
        boxCollider.enabled = true;
        if (pattern == TutorialActionBtnPhase.MercenaryButton)
        {
            // 2015.06.16 용병 정보 버튼일 경우 예외처리 
            transform.localPosition = new Vector3(0, 40f, -10);
        }
        else
        {
            ButtonRePosition();
        }
        
    }
    private void ButtonRePosition()
    {
        transform.localPosition = new Vector3(0f,0f, -10f);
    }

    #region - 선택한 튜토리얼 이벤트 버튼 설정 -

    public void SetEventGameObject(Transform TargetTrans, Transform parentTrans, int panelDepth, bool isEventAct, bool OffCollider = true)
    {
        SetEventGameObject(TargetTrans.gameObject, parentTrans, panelDepth, isEventAct, OffCollider);
    }

    /// <summary>
    /// 선택한 튜토리얼 이벤트 버튼 설정.
    /// </summary>
    /// <param name="targetGo">Target go.</param>
    /// <param name="parentTrans">Parent trans.</param>
    /// <param name="panelDepth">Panel depth.</param>
    /// <param name="isEventAct">If set to <c>true</c> is event act.</param>
    /// <param name="OffCollider">If set to <c>true</c> off collider.</param>
    public void SetEventGameObject(GameObject targetGo, Transform parentTrans, int panelDepth = -1, bool isEventAct = true, bool OffCollider = true)
    {
        IsActEvent = isEventAct;

        // 2014.12.15 Event Button gameobject를 저장
        SelectedButtonGo = targetGo;
        TutorialManager.instance.SetSelectedButton(SelectedButtonGo);

        transform.parent = SelectedButtonGo.transform;

        // The argument is replaced with 9975, so the panel is always raised to that depth and its
        // previous depth is saved for EventButtonInit.
        panelDepth = 9975;
        if (panelDepth != -1)
        {
            var uiPanel = gameObject.GetComponent<UIPanel>();
            restorePanelDepth = uiPanel.depth;
            uiPanel.depth = panelDepth;
        }
        else
        {
            restorePanelDepth = -1;
        }

        transform.localRotation = Quaternion.identity;
        // Sits at z -10 relative to the target.
        transform.localPosition = new Vector3(0, 0, -10);

        if (OffCollider == true)
        {
            // 2014.11.18 Event Button의 Collider를 끄고, 나중에 켜 주기 위해
            BoxCollider bc = SelectedButtonGo.GetComponent<BoxCollider>();
            // The target's own collider is turned off so only the overlay gets the tap; OnClick
            // and ResetButtonEvent turn it back on.
            if (bc != null)
                bc.enabled = false;
        }

        // 2014.11.21 강조하고 싶은 버튼 대상 사이즈만큼(크기, 위치) 밝게 해주는 기능 추가.
        if (focueFadeView == null)
        {
            // The fade view is created only once; later calls just move the highlight to the new
            // target.
            GameObject go = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
            if (go != null)
            {
                focueFadeView = go.GetComponent<TutorialFadeView>();
                if(focueFadeView == null)
                {
                    focueFadeView = go.AddComponent<TutorialFadeView>();
                }

                if (focueFadeView != null)
                {
                    focueFadeView.ShowFocusTargetButton(targetGo);
                }
            }
        }
        else
        {
            focueFadeView.ShowFocusTargetButton(targetGo);
        }
    }

    /// <summary>
    /// Pushes OnBackButtonClick onto the InputController popup stack so a back press acts like a
    /// tap.
    /// </summary>
    public void RegisteBackButtonEvent()
    {
        isRegisterEvent = true;
        InputController.instance.PushPopup(OnBackButtonClick);
    }

    public void RemoveEventBackButton()
    {
        isRegisterEvent = false;
        InputController.instance.RemoveAtPopupAction(OnBackButtonClick);
    }

    /// <summary>
    /// 버튼 기능에 따른 Collider 사이즈 설정
    /// </summary>
    /// <param name="pattern">Pattern.</param>
    private void SetButtonColliderRange(TutorialActionBtnPhase pattern)
    {   
        // 2014.11.17 화면 어디든 터치 하면 이벤트되는 버튼 처리
        if (pattern == TutorialActionBtnPhase.FullScreen)
        {
            // 2014.11.24 디테일한 조정을 위해 숫자로 대입
            transform.localScale = new Vector3(100f, 100f, 1f);
            // FullScreen scales the overlay by 100 and makes the sprite, hover and pressed colors
            // almost transparent, so a tap anywhere hits it while nothing shows. This needs
            // uiButton to be found.
            if (sprite != null)
            {
                sprite.alpha = 0.01f;
            }
            uiButton.hover.a = 0.01f;
            uiButton.pressed.a = 0.01f;
        }

        // 2014.12.08 용병 상세 보기 닫기 로직 추가
        if (pattern == TutorialActionBtnPhase.CloseDetailCreatureInfo)
        {
            // The collider is 250 × 150 for CloseDetailCreatureInfo and 150 × 150 for every other
            // pattern, FullScreen included.
            boxCollider.size = new Vector3(250, 150f, 50f);
        }
        else
        {
            boxCollider.size = new Vector3(150f, 150f, 50f);
        }
    }

    public void SetColliderSize(TutorialUIBtnPhase pattern)
    {
        BoxCollider boxColli = SelectedButtonGo.GetComponent<BoxCollider>();
        if (boxColli != null && boxCollider != null)
        {
            // Example: a target collider of 200 × 80 × 10 gives an overlay collider of 250 × 130 ×
            // 40. Gacha list items then override this with 100 × 100 × 30.
            boxCollider.size = new Vector3(boxColli.size.x + 50f, boxColli.size.y + 50f, boxColli.size.z + 30f);

            // 2014.11.18 상점의 가챠 목록인 경우
            if (pattern == TutorialUIBtnPhase.ShopGachaListItemButton)
            {
                boxCollider.size = new Vector3(100f, 100f, 30f);
            }
        }
    }

    public void SetLocalScale(TutorialUIBtnPhase pattern)
    {
        // Only HeroSelectMemeber changes the scale, to 2 on every axis.
        if (pattern == TutorialUIBtnPhase.HeroSelectMemeber)
        {
            // 2015.02.10 아래로 내려가 있는 영웅의Grid를 내려가 있지 않도록
            transform.localScale = new Vector3(2f, 2f, 2f);
        }
    }

    #endregion

    #region - 플랫폼 별 Back 버튼 처리에대한 대비, 버튼 실제 동작 기능 관련 함수 -

    private void OnBackButtonClick(GameObject go)
    {
        OnClick();
    }

    /// <summary>
    /// 버튼 실제 클릭에 대한 처리 코드
    /// </summary>
    private void OnClick()
    {
        // Assumes a target is set; SelectedButtonGo is read without a null check.
        BoxCollider bc = SelectedButtonGo.GetComponent<BoxCollider>();
        if (bc != null)
            bc.enabled = true;

        if (IsActEvent)
        {
            var  go = SelectedButtonGo;
            UIEventListener.VoidDelegate del = UIEventListener.Get(go).onClick;
            // With a target that has no onClick delegate, IsClicked stays false and the overlay
            // stays in place.
            if ( del != null )
            {
                IsClicked = true;
                // EventButtonInit runs before the delegate, so the overlay is already reset if the
                // target's handler starts the next tutorial step.
                EventButtonInit();
                del(go);
            }
        }
        else
        {
            IsClicked = true;
            EventButtonInit();
        }

        if (isRegisterEvent == true)
        {
            // The back-button handler is removed after any click so it cannot fire twice.
            InputController.instance.RemoveAtPopupAction(OnBackButtonClick);
            isRegisterEvent = false;
        }
    }

    /// <summary>
    /// Resets the button event.
    /// </summary>
    public void ResetButtonEvent()
    {
        // Unlike OnClick, this path checks for a missing target before re-enabling its collider.
        if (SelectedButtonGo != null)
        {
            BoxCollider bc = SelectedButtonGo.GetComponent<BoxCollider>();
            if (bc != null)
                bc.enabled = true;
        }

        EventButtonInit();
    }
    #endregion
}
