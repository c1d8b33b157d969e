/*
 * Shows an NPC's dialog one line at a time, typing each line into a label. SetScript first wraps
 * every line to a width chosen by the game language. It then starts a coroutine that appends one
 * character, or one whole colour-tag run, every 0.02 seconds until the line is spent and _isEnd
 * turns true. OnClickNext is reached from the next button or from the input controller's popup
 * stack. It either finishes the current line at once or moves to the next one, and after the last
 * line it raises OnScriptOver and closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCDialogGUI : WindowGUI
{
    // 이벤트를 받을 델리게이트를 정의한다.
    public delegate void DelegateScriptOverEvent();
    // 대화가 끝났을 때 발생하는 이벤트
    public event DelegateScriptOverEvent OnScriptOver;

    [SerializeField]
    public DialogIllustItem       uiIllustItem = null;

    [SerializeField]
    public UISprite               uiIllust = null;


    [SerializeField]
    public UISprite               uiFace = null;

    // UI 인스턴스
    [SerializeField]
    private UILabel               uiScriptLabel;
    [SerializeField]
    private UIButton              uiNextBtn;

    /// <summary>
    /// _strings holds the wrapped lines and _stringNum is the line now shown; _stringNum stays -1
    /// until SetScript sets it to 0. _readIndex is the next character of that line to type, and
    /// _isEnd becomes true once the line is fully shown.
    /// </summary>
    private List<string>          _strings = null;
    private bool                  _isEnd = false;
    private int                   _readIndex = 0;
    private int                   _stringNum = -1;
    
    private TextFlowController    _textflowController = new TextFlowController();

    protected override void Awake()
    {
    }

    // Activity가 활성화 될 떄 이벤트 처리 루틴을 등록한다.
    protected override void OnEnable()
    {
        // Both the next button and the input controller's popup stack route to OnClickNext.
        // OnDisable removes the same two registrations, so a hidden dialog is not advanced by
        // either source.
        if (uiNextBtn != null)
        {
            UIEventListener.Get(uiNextBtn.gameObject).onClick += OnClickNext;
        }

        if (InputController.instance != null)
        {
            InputController.instance.PushPopup(OnClickNext);
        }
    }

    // Activity가 비활성화 될 때 이벤트 처리 루틴을 해지한다.
    protected override void OnDisable()
    {
        if (uiNextBtn != null)
        {
            UIEventListener.Get(uiNextBtn.gameObject).onClick -= OnClickNext;
        }

        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickNext);
        }
    }

    protected override void Start()
    {
    }

    protected override void OnDestroy()
    {
    }

    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }

    /// <summary>
    /// Rewrites the caller's list in place, so the list passed in holds the wrapped text
    /// afterwards. Korean and unlisted languages wrap at 32, English at 47, and both Chinese
    /// variants at 29 with the extra flag set; Japanese and Thai lines are left unchanged.
    /// </summary>
    public void SetScript(List<string> stringArr)
    {
        _strings = stringArr;
        _stringNum = 0;
        uiScriptLabel.text = string.Empty;

        _textflowController = new TextFlowController();

        for (int i = 0; i < stringArr.Count; i++)
        {
            switch (GameConfig.instance.language)
            {
                case VALRITOLanguage.Korean:
                    //32라인을 넘기지 못하게 자름.
                    stringArr[i] = _textflowController.ChangeTextWithLine(stringArr[i], 32);
                    break;
                case VALRITOLanguage.English:
                    //47
                    stringArr[i] = _textflowController.ChangeTextWithLine(stringArr[i], 47);
                    break;
                case VALRITOLanguage.Chinese:
                case VALRITOLanguage.Chinese_CN:
                    stringArr[i] = _textflowController.ChangeTextWithLine(stringArr[i], 29, true);
                    break;
                case VALRITOLanguage.Japanese:
                case VALRITOLanguage.Thai:
                    break;
                default:
                    //32라인을 넘기지 못하게 자름.
                    stringArr[i] = _textflowController.ChangeTextWithLine(stringArr[i], 32);
                    break;
            }            
        }

        // Stops any typing still running from an earlier script before typing the first line.
        StopAllCoroutines();
        StartCoroutine(SetScript(_strings[_stringNum]));
    }

    /// <summary>
    /// Clears the label and types currentString through ReadAWord, waiting 0.02 seconds between
    /// steps. The loop ends on the step after the last character, when ReadAWord finds _readIndex
    /// past the end and sets _isEnd.
    /// </summary>
    private IEnumerator SetScript(string currentString)
    {
        if (uiScriptLabel != null)
        {
            uiScriptLabel.text = string.Empty;
            _isEnd = false;
            _readIndex = 0;

            while (true)
            {
                ReadAWord(currentString);
                if (_isEnd == false)
                    yield return new WaitForSeconds(0.02f);
                else
                    break;
            }
        }
    }

    private bool ReadAWord(string currentString)
    {
        if (currentString.Length <= _readIndex)
        {
            _isEnd = true;
            return false;
        }

        char readWord = currentString[_readIndex];

        // When a colour tag starts at this position, the whole tag text is appended in the same
        // step. _readIndex then skips gapColorFlowTextLength characters plus the usual one, so the
        // markup is not typed out character by character.
        if (_textflowController.HasColorText(readWord, currentString, _readIndex))
        {
            string copyText = _textflowController.GetCopyColorText(currentString, _readIndex);
            _readIndex += _textflowController.gapColorFlowTextLength;

            for (int i = 0; i < copyText.Length; i++)
            {
                readWord = copyText[i];
                ShowAddText(readWord);
            }
        }
        else
        {
            ShowAddText(readWord);
        }

        _readIndex++;
        return false;
    }

    public void ShowAddText(string text)
    {
        string scriptText = uiScriptLabel.text;
        uiScriptLabel.text = scriptText + text;
    }

    public void ShowAddText(char aWord)
    {
        string scriptText = uiScriptLabel.text;
        uiScriptLabel.text = scriptText + aWord;
    }

    public void SetNPCName(string npcName)
    {
        uiIllustItem.ChangeName(npcName);
    }

    /// <summary>
    /// Looks the sprite up among player icons first and falls back to monster icons. If neither has
    /// it, the null atlas makes the overload below hide the illustration.
    /// </summary>
    public void SetNPCIllust(string spriteName)
    {
        UIAtlas atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        if( atlas == null )
            atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, spriteName);

        SetNPCIllust(atlas, spriteName);
    }

    public void SetNPCIllust(UIAtlas atlas, string spriteName)
    {
        // A missing atlas, an empty name or the name "-1" hides the illustration and leaves uiFace
        // as it was. Showing an illustration always hides uiFace.
        if (atlas == null || string.IsNullOrEmpty(spriteName) || spriteName.Equals("-1"))
        {
            uiIllust.gameObject.SetActive(false);
            return;
        }

        uiIllust.atlas = atlas;
        uiIllust.spriteName = spriteName;
        uiIllust.MakePixelPerfect();
        uiIllust.gameObject.SetActive(true);
        uiFace.gameObject.SetActive(false);
    }

    /// <summary>
    /// While a line is still typing, a click shows the whole line at once and stops the coroutine.
    /// Once the line is complete, a click starts the next line, or after the last line fires
    /// OnScriptOver and closes the window. For example, with three lines each read to the end, the
    /// third such click moves _stringNum to 3, which equals Count and ends the dialog.
    /// </summary>
    private void OnClickNext(GameObject go)
    {
        if (_isEnd == true)
        {
            _stringNum++;
            if (_stringNum >= _strings.Count)
            {
                UpdateScriptOverEvent();
                this.CloseWindow();
                return;
            }
            StartCoroutine(SetScript(_strings[_stringNum]));
        }
        else
        {
            uiScriptLabel.text = _strings[_stringNum];
            _isEnd = true;
            StopAllCoroutines();
        }

        // The handler is pushed onto the input controller again after every click that does not
        // close the window.
        if (InputController.instance != null)
        {
            InputController.instance.PushPopup(this.OnClickNext);
        }
    }

    /// <summary>
    /// Copies the event to a local before invoking it and then clears it, so subscribers run once
    /// and must subscribe again for the next script.
    /// </summary>
    private void UpdateScriptOverEvent()
    {
        DelegateScriptOverEvent ev = OnScriptOver;
        if (ev != null)
            ev();

        OnScriptOver = null;
    }

}
