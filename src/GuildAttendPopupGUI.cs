/*
 * Shows a short-lived guild attendance popup that removes itself: on each enable it reads the
 * tween length of its own object and starts a timer. When the timer ends it destroys this window
 * and closes the input-breaker window.
 */
using UnityEngine;
using System.Collections;

public class GuildAttendPopupGUI : WindowGUI
{
    private float destroyTime;
    protected override void Awake()
    {
     
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
      
    }

    protected override void OnEnable()
    {
        destroyTime = AnimationUtil.GetTweenDuration(gameObject, 0);
        StartCoroutine(IeDestroyTimer());
    }

    protected override void OnDisable()
    {

    }

    protected override void Start()
    {

    }


    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }

    private IEnumerator IeDestroyTimer()
    {
        // The wait runs 0.2 seconds past the tween duration, so a 1.5 s tween gives a 1.7 s wait.
        yield return new WaitForSeconds(destroyTime + 0.2f);
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GuildAttendPopup);
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }
}
