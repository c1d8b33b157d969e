/*
 * Shows the infinity-mode loss screen. UpdateDisplay hides the emblem, activates the panel, sets
 * isAniComplete at once and plays the emblem's tweens.
 */
using UnityEngine;
using AssetInfo;

public class InfinityGameOverLoseGUI : MonoBehaviour
{
    [SerializeField] GameObject uiEmbelm;

    /// <summary>
    /// Becomes true when UpdateDisplay runs, before the emblem tween starts.
    /// </summary>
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
    public void UpdateDisplay(string reason)
    {
        uiEmbelm.gameObject.SetActive(false);

        gameObject.SetActive(true);
        isAniComplete = true;

		AnimationUtil.PlayTweenWithChild(uiEmbelm, true, 0);
	}
	#endregion

}
