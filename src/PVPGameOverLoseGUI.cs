/*
 * Shows the PvP loss screen. UpdateDisplay activates the panel and plays the emblem tweens, and
 * isAniComplete becomes true only when the last tweener reports completion.
 */
using UnityEngine;
using AssetInfo;

public class PVPGameOverLoseGUI : MonoBehaviour
{

    [SerializeField] GameObject uiEmblem;
    [SerializeField] UITweener uiLastTweener;

    [HideInInspector]
    public bool isAniComplete = false;

    #region UNITY Function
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

    }

    void OnDestroy()
    {

    }
    #endregion

    #region ETC Function
    public void UpdateDisplay()
    {
        gameObject.SetActive(true);

        uiEmblem.SetActive(false);

        // Added on each call and removed in OnAllAniCompleted, so the handler runs once per
        // UpdateDisplay. The flag stays as it was until that happens.
        uiLastTweener.OnCompleteEvent += OnAllAniCompleted;

        AnimationUtil.PlayTweenWithChild(uiEmblem, true, 0);
    }

    // 다 끝나고 전투 결과 처리
    public void OnAllAniCompleted()
    {
        uiLastTweener.OnCompleteEvent -= OnAllAniCompleted;
        isAniComplete = true;
    }

    #endregion

}
