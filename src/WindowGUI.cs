/*
 * Base class for windows whose open state is the GameObject's own active flag. OpenWindow and
 * CloseWindow return false if the window is already in the requested state. Otherwise they toggle
 * the flag, then start or end the blur through BlurController when UtilFunc.CanBlur allows it, or
 * turn the blur plane off. Opening reports windowType to TutorialManager, and closing raises
 * OnCloseEvent.
 */
using UnityEngine;

public class WindowGUI : MonoBehaviour
{
    #region [====Getter, Setter====]

    protected virtual WindowType windowType
    {
        get { return WindowType.None; }
    }

    public bool isOpened
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed object as null.
            if (gameObject == null)
                return false;

            return gameObject.activeSelf;
        }

        protected set
        {
            if (gameObject != null)
                gameObject.SetActive(value);
        }
    }
    #endregion

    #region [====Variables====]

    public delegate void OnCloseHandler();

    public event OnCloseHandler OnCloseEvent;

    protected bool isPreparingWindow;
    #endregion

    #region [====Member functions====]

    // Use this for initialization
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    // Update is called once per frame
    protected virtual void Update()
    {
    }

    protected virtual void OnEnable()
    {

    }

    protected virtual void OnDisable()
    {

    }

    protected virtual void OnDestroy()
    {
    }

    public bool SwitchWindow()
    {
        // The result is whatever OpenWindow or CloseWindow returns, so it is false only if that
        // call refused.
        if (isOpened == true)
            return CloseWindow();
        else
            return OpenWindow();
    }

    public virtual bool OpenWindow()
    {
        if (isOpened == true)
            return false;

        isOpened = true;

        if (UtilFunc.CanBlur())
        {
            BlurController blurController = GetComponent<BlurController>();
            if (blurController != null)
            {
                blurController.StartBlur();
            }
        }
        else
        {
            UtilFunc.SetBlurPlane(false);
        }

        // The base windowType is None, so subclasses override it to get their own tutorial checks.
        TutorialManager.instance.CheckTutorialDataAndOpened(windowType);

        return true;
    }

    public virtual void PrepareWindow()
    {
    }

    public virtual bool CloseWindow()
    {
        if (isOpened == false)
            return false;

        isOpened = false;

        if (UtilFunc.CanBlur())
        {
            BlurController blurController = GetComponent<BlurController>();
            if (blurController != null)
            {
                blurController.EndBlur();
            }
        }
        else
        {
            UtilFunc.SetBlurPlane(false);
        }

        // Subscribers run after the window is deactivated and the blur has ended.
        if (OnCloseEvent != null)
            OnCloseEvent();

        return true;
    }

    /// <summary>
    /// gameObject가 SetActive(true)상태에서 GameObject.Instantiate하는 경우 Awake가 호출되지 않습니다.
    ///  Awake가 불리지 않아 문제가 생길 경우 아래함수를 갖고 있는 스크립트가 호출하여 문제를 정리해줍니다.
    /// 현재 type은 window Type
    /// </summary>
    public void ForceCallAwake()
    {
        if (gameObject == null)
            return;

        // Activating and then deactivating runs Awake on first activation, along with OnEnable and
        // OnDisable, and leaves the window closed.
        gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    #endregion
}
