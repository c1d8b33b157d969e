using UnityEngine;
using System.Collections;

/// <summary>
/// 쉬운 시스템 알림
/// </summary>
public class SystemNotificationGUI : WindowGUI
{
    [SerializeField] UILabel uiTitle;
    [SerializeField] UILabel uiBody;
    [SerializeField] UITweener[] uiBeginTweeners;
    [SerializeField] UITweener[] uiEndTweeners;
    [SerializeField] UISprite[] uiIcons = new UISprite[5];

    SystemNotificationIcon notifyIcon = SystemNotificationIcon.Max;

    #region WindowGUI overrides
    /// <summary>
    /// Begin tweens are reset and held back in CoPlayBeginTweens; end tweens start in
    /// CoPlayEndTweens.
    /// </summary>
    protected override void OnEnable()
    {
        foreach(var tween in uiBeginTweeners)
        {
            tween.OnCompleteEvent += OnBeginTweenCompleted;
        }

        foreach (var tween in uiEndTweeners)
        {
            tween.OnCompleteEvent += OnEndTweenCompleted;
        }

        StartCoroutine(CoPlayBeginTweens());
    }

    protected override void OnDisable()
    {
        foreach (var tween in uiBeginTweeners)
        {
            if (tween != null)
            {
                tween.OnCompleteEvent -= OnBeginTweenCompleted;
            }
        }

        foreach (var tween in uiEndTweeners)
        {
            if (tween != null)
            {
                tween.OnCompleteEvent -= OnEndTweenCompleted;
            }
        }
    }

    protected override void OnDestroy() { }
    #endregion
        
    /// <summary>
    /// 보여주기
    /// </summary>
    public void Display()
    {
        // 메시지 큐에 남아 있는 것이 있을 경우만
        if (isOpened || SystemNotificationManager.instance.GetCount() == 0)
        {
            return;
        }

        SystemNotification notification = SystemNotificationManager.instance.Dequeue();
        if (notification == null)
        {
            return;
        }

        uiTitle.text = notification.title;
        uiBody.text = notification.body;
        notifyIcon = notification.icon;
        // Exactly one icon whose index equals the enum value is shown; with Max, none is.
        for(int i = 0; i < uiIcons.Length; ++i)
		{
            if(i == (int)notifyIcon)
			{
                uiIcons[i].gameObject.SetActive(true);
            }
            else
			{
                uiIcons[i].gameObject.SetActive(false);
            }
        }
        
        OpenWindow();
    }

    IEnumerator CoPlayBeginTweens()
    {
        foreach (var tween in uiBeginTweeners)
        {
            tween.ResetToBeginning();
            tween.enabled = false;
        }
        foreach (var tween in uiEndTweeners)
        {
            tween.ResetToBeginning();
            tween.enabled = false;
        }

        // Waits two frames after the reset so the tweens begin from their start pose.
        yield return null;
        yield return null;

        // Tween 애니메이션 플레이
        foreach (var tween in uiBeginTweeners)
        {
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Every tween's completion calls this; it acts only once all begin tweens have disabled.
    /// </summary>
    void OnBeginTweenCompleted()
    {
        // 모두 완료 됨
        foreach (var tween in uiBeginTweeners)
        {
            if (tween.enabled)
            {
                return;
            }
        }

        StartCoroutine(CoPlayEndTweens());
    }

    IEnumerator CoPlayEndTweens()
    {
        GameObject iconUIEffect = null;
        if(notifyIcon == SystemNotificationIcon.Trophy)
        {
            // 업적달성: 일러스트에 이펙트 추가
            GameObject effectParent = uiIcons[(int)SystemNotificationIcon.Trophy].gameObject;
            SoundManager.PlaySFX(UISoundType.AchievementNotification, effectParent);
            iconUIEffect = EffectManager.PlayUIEffect(EffectId.AchievementNotification, effectParent);
        }
        else if (notifyIcon == SystemNotificationIcon.Nightmare)
        {
            //악몽 던전 트라이, 사운드만 재생
            GameObject effectParent = uiIcons[(int)SystemNotificationIcon.Nightmare].gameObject;
            SoundManager.PlaySFX(UISoundType.AchievementNotification, effectParent);
        }

        // 허접 성능 기기에서 성능상 이유로 메모리 할당에 의한 문제들 발생
        // 다음 메시지 DB에서 가져오는 지연 시간 보상을 하기 위해 n초 대기 (일단 2초 대기)
        yield return new WaitForSeconds(2f);
        
        float startTime = Time.realtimeSinceStartup;
        float elapsedTime = 0f;
        
        // Waits at most 3 more seconds for a next message, so one can follow straight after this
        // one.
        while (SystemNotificationManager.instance.GetCount() == 0 && elapsedTime < 3f) // 3초 이상 대기하지 말도록
        {
            yield return new WaitForSeconds(0.1f);
            elapsedTime = Time.realtimeSinceStartup - startTime;
        }

        // 잠시 보유중인 업적달성 아이콘 이펙트 회수
        if (iconUIEffect != null)
        {
            UtilFunc.Destroy(iconUIEffect);
        }

        // 종료 Tween 보여주기
        foreach (var tween in uiEndTweeners)
        {
            tween.enabled = true;
        }
    }

    void OnEndTweenCompleted()
    {
        // 모두 완료 됨
        foreach (var tween in uiEndTweeners)
        {
            if (tween.enabled)
            {
                return;
            }
        }

        // Close comes first because Display returns at once while isOpened is true.
        CloseWindow();

        Display();
    }
}
