/*
 * Shows the latest chat line in a small overlay, and when isStartGame is set, hides it after a
 * quiet spell. Start seeds the label and subscribes to OnChattingAdd, and OnDestroy removes that
 * subscription. Update polls every two seconds.
 */
using UnityEngine;

public class ChattingMiniPopupGUI : MonoBehaviour
{
    [SerializeField]
    private UILabel uiChattingText;
    [SerializeField]
    private GameObject uiOnOffGroup;

    private float recentlyReceiveTime;
    private float elapsedTime;
    [SerializeField]
    private bool isStartGame;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
        // This seeds the label from the manager, so a line received before this object existed
        // still shows.
        uiChattingText.text = ChattingManager.instance.GetTextAtLast(GameRule.GetChattingCommonTabType());

        EventGenerator.instance.OnChattingAdd += OnChattingEvent;
    }

    void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnChattingAdd -= OnChattingEvent;
        }
    }

    void Update()
    {
        elapsedTime += UnityEngine.Time.deltaTime;

        // Visibility is rechecked only about every two seconds of scaled game time.
        if (elapsedTime < 2.0f)
        {
            return;
        }
        else
        {
            elapsedTime = 0.0f;
        }

        if (isStartGame == true)
        {
            // Uses unscaled real time. For example, a line at 10 s hides the group at the first
            // poll after 13 s, which is between 13 and 15 s.
            if (UnityEngine.Time.realtimeSinceStartup - recentlyReceiveTime > 3f)
            {
                if (uiOnOffGroup.activeSelf == true)
                    uiOnOffGroup.SetActive(false);
            }
            else
            {
                if (uiOnOffGroup.activeSelf == false)
                    uiOnOffGroup.SetActive(true);
            }
        }
        else
        {
            if (uiOnOffGroup.activeSelf == false)
                uiOnOffGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Lines from every tab replace the label, and each one restarts the three-second visibility
    /// window.
    /// </summary>
    void OnChattingEvent(string str, ChatTabType roomType, bool ignoreAlram, System.DateTime? chatTime)
    {
        uiChattingText.text = str;
        recentlyReceiveTime = UnityEngine.Time.realtimeSinceStartup;
    }
}
