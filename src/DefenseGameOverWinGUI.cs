/*
 * Shows the defense-mode victory screen. UpdateDisplay activates the panel, creates a fireworks UI
 * effect once and replays the emblem's tweens from a hidden start. The effect is parented to this
 * panel and destroyed in OnDestroy.
 */
using UnityEngine;
using AssetInfo;

public class DefenseGameOverWinGUI : MonoBehaviour
{
    [SerializeField] GameObject uiEmbelm;
    GameObject effectFireCracker;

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
        if (effectFireCracker != null)
            Destroy(effectFireCracker.gameObject);
    }
    #endregion

    #region ETC Function
    public void UpdateDisplay()
    {
        gameObject.SetActive(true);

        uiEmbelm.SetActive(false);
        
        OnAniEffectFire();

		AnimationUtil.PlayTweenWithChild(uiEmbelm, true, 0);
    }

    /// <summary>
    /// Creates the effect only once per panel, so repeat calls keep the existing one. The effect is
    /// scaled by 36 and centred on this panel.
    /// </summary>
    void OnAniEffectFire()
    {
        if (effectFireCracker != null)
            return;

        effectFireCracker = EffectManager.PlayUIEffect(EffectId.GameOverWinEffect, gameObject, true, true);

        if (effectFireCracker != null)
        {
            Transform effect_transform = effectFireCracker.transform;
            effect_transform.parent = transform;
            effect_transform.localScale = new Vector3(36f, 36f, 36f);
            effect_transform.localPosition = Vector3.zero;
        }
    }
    #endregion
}
