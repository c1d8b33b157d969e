/*
 * Types a string into a UILabel one step at a time. RunBlink waits one frame and then delayBegin
 * seconds, then appends either a single character or a whole 8-character color tag every
 * delayPerTyping seconds, and finally sets the full text. SetContent stops any run and blanks the
 * label through Clear. Run starts the coroutine by name so it can be stopped by name. Skip moves
 * the index to the end, so a running coroutine leaves its loop after its current wait.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
public class TextBlinker : MonoBehaviour
{
    [SerializeField]
    private float delayPerTyping = 0.04f;
    /// <summary>
    /// Time out until begin blinking
    /// </summary>
    [SerializeField]
    private float delayBegin;
    [SerializeField]
    private UILabel _text;
    [SerializeField]
    private string _content;
    private TextFlowController txtCtrl;

    private int _curIdx;
    private int _maxLen;

    private bool _IsRunning;

    void Awake()
    {
        if (_text == null)
        {
            _text = gameObject.GetComponent<UILabel>();
        }

        if(txtCtrl == null)
        {
            txtCtrl = new TextFlowController();
        }
    }

    void OnDisable()
    {
        _IsRunning = false;
        StopCoroutine("RunBlink");
    }

    public bool IsFinished { get; private set; }
    public float SettingDelayBegin { set { delayBegin = value; } }
    public float SettingDelayPerTyping { set { delayPerTyping = value; } }

    /// <summary>
    /// Clear reads _content.Length, so pContents must not be null.
    /// </summary>
    public void SetContent(string pContents)
    {
        if (_IsRunning)
        {
            StopCoroutine("RunBlink");
        }

        _content = pContents;
        Clear();
    }

    public void SetContentWithRun(string pContents)
    {
        SetContent(pContents);
        Run();
    }

    public void Run()
    {
        if (_IsRunning)
        {
            StopCoroutine("RunBlink");
        }

        // Run does not reset _curIdx, so calling it again continues from the current index; only
        // SetContent or Clear starts over.
        StartCoroutine("RunBlink");


    }

    public void Skip()
    {
        _curIdx = _maxLen;
        IsFinished = true;
        _IsRunning = false;
    }

    public void Clear()
    {
        _curIdx = 0;
        // The length is cached here, so _content must change only through SetContent.
        _maxLen = _content.Length;
        _text.text = string.Empty;
        IsFinished = true;
        _IsRunning = false;
    }

    IEnumerator RunBlink()
    {
        _IsRunning = true;
        IsFinished = false;
        yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(delayBegin);
        
        while (_curIdx < _maxLen)
        {
            char aWord = _content[_curIdx];

            // ReadWord returns how many source characters were consumed: 1 for a plain character
            // and 8 for a color tag. For "[FF0000]A", index 0 shows the tag and index 8 shows 'A'.
            _curIdx += ReadWord(aWord, _curIdx);

            yield return new WaitForSeconds(delayPerTyping);
        }

        // Writing the full content here also completes the text after Skip or a partial run.
        _text.text = _content;

        IsFinished = true;
        _IsRunning = false;
    }

    int ReadWord(char pWord, int pIndex)
    {
        int length = 0;

        //색상 텍스트 체크 
        if (txtCtrl.HasColorText(pWord, _content, pIndex))
        {
            string copyColorText = txtCtrl.GetCopyColorText(_content, pIndex);
            length += txtCtrl.gapColorFlowTextLength;

            for (int i = 0; i < copyColorText.Length; i++)
            {
                pWord = copyColorText[i];
            }

            ShowText(copyColorText);

        }
        else
        {
            ShowText(pWord);
        }

        ++length;

        return length;
    }

    void ShowText(char pAddChar)
    {
        string lastString = _text.text;
        _text.text = lastString + pAddChar;
    }

    void ShowText(string pAddStr)
    {
        string lastString = _text.text;
        _text.text = lastString + pAddStr;
    }

}
