using UnityEngine;
using System.Collections;

/// <summary>
/// Shows wrapped tutorial text in a label and sets IsComplete once it may be dismissed.
/// </summary>
public class TutorialTextFlow : MonoBehaviour
{
    private bool IsTouch = false;

    private BoxCollider boxCollider;

    private TextFlowController textflowController = null;

    private TextWindowType textWindowType;

    // 2015.05.29 채팅창에 띄우기 위한 대비
    private GameObject uiLabelGo;
    private Transform uiParentTrans;

    public bool IsComplete { get; set; }

    void OnEnable()
    {
    }

    /// <summary>
    /// Starts the text flow.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="uiLabel">User interface label.</param>
    /// <param name="isDirectlyClose">If set to <c>true</c> is directly close.</param>
    /// <param name="txtWindowType">Text window type.</param>
    public void StartTextFlow(string text, UILabel uiLabel, bool isDirectlyClose, TextWindowType txtWindowType)
    {
        // The label's parent holds the collider and, for MiniDialogue, the object activated at the
        // end.
        uiParentTrans = uiLabel.transform.parent;

        switch (txtWindowType)
        {
            case TextWindowType.MiniDialogue:
                uiLabelGo = uiParentTrans.gameObject;
                break;
            default:
                break;
        }

        // Collider is enabled for the duration of the flow and disabled again when it completes.
        boxCollider = uiParentTrans.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }

        // Reset per call so a reused instance waits again instead of finishing at once.
        IsTouch = false;
        IsComplete = false;
        if (textflowController == null)
        {
            textflowController = new TextFlowController();
        }

        // 2015.05.24 말풍선에 텍스트가 넘치지 않도록 만들기 로직 추가
        switch (GameConfig.instance.language)
        {
            case VALRITOLanguage.Korean:
                text = textflowController.ChangeTextWithLine(text, 28, false);
                break;
            case VALRITOLanguage.English:    
                text = textflowController.ChangeTextWithLine(text, 43, false); 
                break;
            case VALRITOLanguage.Japanese:    
                text = textflowController.ChangeTextWithLine(text, 27); 
                break;
            case VALRITOLanguage.Chinese:    
            case VALRITOLanguage.Chinese_CN:    
                text = textflowController.ChangeTextWithLine(text, 25); 
                break;
            case VALRITOLanguage.Thai:    
                text = textflowController.ChangeTextWithLine(text, 27); 
                break;
            default:
                text = textflowController.ChangeTextWithLine(text, 28); 
                break;
        }

        // 2015.06.01 Tip을 화면 아래쪽에 띄우기 위한 처리
        textWindowType = txtWindowType;

        // The coroutine runs on this component, so disabling it stops the flow before IsComplete
        // is set.
        StartCoroutine(IEStartTextFlow(text, uiLabel, isDirectlyClose));
    }

    /// <summary>
    /// IEs the start text flow.
    /// </summary>
    /// <returns>The start text flow.</returns>
    /// <param name="text">Text.</param>
    /// <param name="uiLabel">Text label.</param>
    /// <param name="isDirectlyClose">If set to <c>true</c> is directly close.</param>
    private IEnumerator IEStartTextFlow(string text, UILabel uiLabel, bool isDirectlyClose)
    {
        string restoreText = string.Empty;
        string noLineText = string.Empty;
        float gapWidth = 580f;
        float maxWidth = gapWidth;

        // 2015.05.24 텍스트 출력 로직 대폭 수정 
        uiLabel.text = text;

        // Only EmptyDialogue waits for a press; every other type leaves after one 0.04 s tick.
        while (true)
        {
            if (IsTouch == true)
                break;

            // 2015.06.01 던전 게임에서일 때, 빈말풍선 도움말을 터치 대기할 필요가 없음.
            if (textWindowType == TextWindowType.EmptyDialogue)
            {
                // Mouse button 0 or any active touch counts, polled every 0.04 s.
                if (Input.GetMouseButton(0) || Input.touchCount > 0)
                {
                    IsTouch = true;
                }
            }
            else
            {
                IsTouch = true;
            }

            yield return new WaitForSeconds(0.04f);
        }

        // 2015.05.28 채팅 글자 출력 변경
        if (uiLabelGo != null)
        {
            uiLabelGo.SetActive(true);
        }

        // A 0.5 s pause after the wait keeps the same press from also dismissing the text at once.
        yield return new WaitForSeconds(0.5f);
        
        IsComplete = true;

        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
    }
}
