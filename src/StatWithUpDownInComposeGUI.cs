using UnityEngine;

/// <summary>
/// 스텟의 +/-를 표현하기 위한 GUI
/// </summary>
public class StatWithUpDownInComposeGUI : MonoBehaviour
{
    [SerializeField]
    private UILabel      uiStat;
    [SerializeField]
    private GameObject[] uiUpDowns = new GameObject[3];
    
    void Awake()
    {

    }

    private void OnEnable()
	{

	}

    private void OnDisable()
	{

	}

    private void Start()
    {

    }

    private void OnDestroy()
    {
    }
    
    public void StatShow(string str, StatUpDownType compare)
    {
        if (uiStat != null)
            uiStat.text = str;

        // 이전과 비교해서 +, -, None 이미지 출력
        for (int i = 0; i < uiUpDowns.Length; ++i)
        {
            if(uiUpDowns[i] == null)
                continue;

            // Only the slot for the compare value is active; a value outside the array turns them
            // all off.
            if (i == (int)compare)
                uiUpDowns[i].gameObject.SetActive(true);
            else
                uiUpDowns[i].gameObject.SetActive(false);

        }

        // Also shows the widget itself, so callers never need to activate it separately.
        gameObject.SetActive(true);
    }

    // 스텟UI가 up/downn 이미지중 어떤것이 활성화 되었는지 검사
    public StatUpDownType GetUpDown()
    {
        for (int i = 0; i < uiUpDowns.Length; ++i)
        {
            // 가끔 Null 값으로 참조되는 경우 발생
            if(uiUpDowns[i] == null)
                continue;

            if (uiUpDowns[i].gameObject.activeSelf)
                return (StatUpDownType)i;
        }
        // None is returned when no slot is active or all slots are null.
        return StatUpDownType.None;
    }
}
