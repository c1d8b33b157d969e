/*
 * Loads effect prefabs from asset bundles, either by EffectId through an ETCFX table row or by
 * name, and instantiates them at an owner with a ParticleScaler and optionally a
 * DestoryEffectTimer attached. PlayEffect calls CreateEffect and then, when the effect should be
 * destroyed, RegisterEffect, which moves the effect under this manager so that
 * ReduceDestroyTimeEffect can find it by name. UI effects stay under their owner, take a render
 * queue from the nearest UIPanel, and have their particle sizes scaled to the UI root. A separate
 * list of UI-depth effects is shown or hidden together, driven by a set of callers that have asked
 * to hide them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    #region static variable

    /// <summary>
    /// Base folder passed to ResourceManager.GetAssetBundlePath for every name or prefab lookup in
    /// this class.
    /// </summary>
    public static readonly string EffectPath = "/Resources/Effect";
    /// <summary>
    /// Cached singleton; it is cleared only by Dispose, so the next access to instance searches the
    /// scene again or creates a new one.
    /// </summary>
    static EffectManager _instance = null;

    #endregion

    #region private field

    /// <summary>
    /// Callers that currently want UI-depth effects hidden, compared by reference; effects are
    /// shown again only when this list is empty.
    /// </summary>
    List<object> _deactiveEffectCallerList = new List<object>();
    /// <summary>
    /// Effects registered through AddUIDepthEffect; destroyed entries compare equal to null and are
    /// pruned in SetActiveAllUIDepthEffect.
    /// </summary>
    List<GameObject> _uiDepthEffects = new List<GameObject>();

    #endregion

    #region property

    public static EffectManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(EffectManager)) as EffectManager;
                if (_instance == null)
                {
                    // A new manager is created only under an existing GameApp, so without one this
                    // getter returns null and callers must check for it.
                    if (GameApp.instance != null)
                    {
                        var singleton = new GameObject("EffectManager");
                        _instance = singleton.AddComponent<EffectManager>();
                        singleton.transform.parent = GameApp.instance.transform;
                    }
                }
            }
            return _instance;
        }
    }

    #endregion

    #region public method

    /// <summary>
    /// Requires GameApp.instance to exist; it puts the manager back at its origin under GameApp
    /// with unit scale.
    /// </summary>
    public void ResetTransform()
    {
        transform.parent = GameApp.instance.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    void Awake()
    {
    }


    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Play effect
    /// </summary>
    /// <param name="effectId"></param>
    /// <param name="effectOwner"></param>
    /// <param name="wantToDestroy">Wheter or not to destroy effect</param>
    /// <returns>return null if effect does not exist</returns>
    public static GameObject PlayEffect(EffectId effectId, GameObject effectOwner, bool wantToDestroy = true, bool isPlaySound = true)
    {
        // Returns null when the id has no table row or prefab; the later steps still run with that
        // null.
        GameObject resultEffect = CreateEffect(effectId, effectOwner, wantToDestroy);

        if (wantToDestroy)
        {
            // Re-parents the effect from the owner to this manager; Unity keeps its world position
            // when the parent changes.
            RegisterEffect(resultEffect);
        }

        if (isPlaySound)
        {
            // The same integer id picks the sound row, so the effect and its sound share one ETCFX
            // entry.
            ETCFX fxData = ETCFXManager.GetDataAtIndex((int)effectId);
            if (fxData != null)
            {
                string sfxPath = fxData.sound;
                if (Global.IsValidValue(sfxPath) == true)
                    SoundManager.PlaySFXOfCreature(sfxPath, effectOwner != null ? effectOwner : resultEffect);
            }
        }

        return resultEffect;
    }

    /// <summary>
    /// Name-based variant: an invalid name or a missing asset yields null, and RegisterEffect then
    /// returns at once.
    /// </summary>
    public static GameObject PlayEffect(string effectName, GameObject effectOwner, bool splitResourceName = false, bool wantToDestroy = true, float rescaler = -1f)
    {
        if (Global.IsInvalidValue(effectName))
        {
            return null;
        }

        GameObject effect = null;
        string assetBundlePath = ResourceManager.GetAssetBundlePath(EffectManager.EffectPath, effectName, splitResourceName);
        GameObject go = ResourceManager.LoadResourceFromAssetBundle<GameObject>(assetBundlePath, effectName, true);
        if (go != null)
        {
            effect = CreateEffect(go, effectOwner, wantToDestroy);
            ResourceManager.RestoreShader(effect);
        }

        if (wantToDestroy)
        {
            RegisterEffect(effect);
        }

        return effect;
    }

    /// <summary>
    /// Loads the prefab without instantiating it and reports whether its root carries a
    /// CameraActionBySkill component.
    /// </summary>
    public static bool HasCameraAction(string effectName, bool splitResourceName = false)
    {
        if (Global.IsInvalidValue(effectName))
        {
            return false;
        }

        string assetBundlePath = ResourceManager.GetAssetBundlePath(EffectManager.EffectPath, effectName, splitResourceName);
        GameObject go = ResourceManager.LoadResourceFromAssetBundle<GameObject>(assetBundlePath, effectName, true);
        if (go == null)
        {
            return false;
        }

        return go.GetComponent<CameraActionBySkill>() != null;
    }

    public static GameObject PlayUIEffect(EffectId effectID, GameObject effectOwner, bool isRenderQueue = true, bool isPlaySound = true)
    {
        GameObject effect = LoadEffect(effectID);
        if (effect == null)
        {
            return null;
        }

        // Passing false means no destroy timer is added here, and the effect is not registered, so
        // it stays under its owner.
        GameObject resultEffect = CreateEffect(effect, effectOwner, false);
        if (resultEffect == null)
        {
            return null;
        }

        // CreateEffect copies only the prefab's local position and rotation, so scale is copied
        // here.
        resultEffect.transform.localScale = effect.transform.localScale;

        // Activated in case the prefab asset is stored inactive.
        resultEffect.gameObject.SetActive(true);

        if (isRenderQueue && resultEffect != null && effectOwner != null)
        {
            // Searches upward from the owner for the enclosing panel, whose render queue the
            // effect is given with an offset of 100.
            UIPanel thisPanel = NGUITools.FindInParents<UIPanel>(effectOwner);

            NGUISetRenderQueue renderSetter = resultEffect.GetComponent<NGUISetRenderQueue>();
            if (renderSetter == null)
            {
                renderSetter = resultEffect.gameObject.AddComponent<NGUISetRenderQueue>();
            }
            renderSetter.SetRenderQueue(thisPanel, 100);
        }

        if (isPlaySound)
        {
            ETCFX fxData = ETCFXManager.GetDataAtIndex((int)effectID);
            string sfxPath = fxData.sound;
            if (Global.IsValidValue(sfxPath) == true)
                SoundManager.PlaySFXOfCreature(sfxPath, effectOwner != null ? effectOwner : resultEffect);
        }

        // UI root 스케일에 따른 파티클 크기 조정.
        GameObject uiRootObj = GUIManager.instance.UIRootGameObject;        
        // The root's x scale is divided by a fixed constant, so a root scaled exactly to that
        // constant gives 1 and a root twice that size doubles every particle start size.
        float uiRootScaler = uiRootObj == null ? 1f : uiRootObj.transform.localScale.x / 0.002502201f;

        ParticleSystem[] allParticles = resultEffect.GetComponentsInChildren<ParticleSystem>();
        if (allParticles != null)
        {
            for (int i = 0; i < allParticles.Length; ++i)
            {
                if (allParticles[i] != null)
                {
                    allParticles[i].startSize = allParticles[i].startSize * uiRootScaler;
                }
            }
        }

        return resultEffect;
    }

    #endregion

    #region private method

    // Load Effect
    public static GameObject LoadEffect(EffectId effectId)
    {
        // The enum value is cast to an int to look up the table row; a missing row yields null.
        ETCFX fxData = ETCFXManager.GetDataAtIndex((int)effectId);
        if (fxData == null)
        {
            return null;
        }

        string assetBundlePath = string.Empty;        
        // The row's prefab field supplies both the bundle path and the asset name.
        assetBundlePath = ResourceManager.GetAssetBundlePath(EffectPath, fxData.prefab, false);

        GameObject effect = ResourceManager.LoadPrefabFromAssetBundle(assetBundlePath, fxData.prefab, true);
        if (effect == null)
        {
            return null;
        }

        return effect;
    }

    public static GameObject LoadEffect(string effectName, bool splitResourceName = false)
    {
        if (Global.IsInvalidValue(effectName))
        {
            return null;
        }

        string assetBundlePath = string.Empty;
        assetBundlePath = ResourceManager.GetAssetBundlePath(EffectPath, effectName, splitResourceName);

        GameObject effect = ResourceManager.LoadPrefabFromAssetBundle(assetBundlePath, effectName, true);

        return effect;
    }

    public static GameObject CreateEffect(EffectId effectId, GameObject effectOwner, bool wantToDestroy = true)
    {
        GameObject effect = LoadEffect(effectId);
        if (effect == null)
        {
            return null;
        }

        GameObject resultEffect = CreateEffect(effect, effectOwner, wantToDestroy);
        if (resultEffect == null)
        {
            return null;
        }
        return resultEffect;
    }

    // Create Effect
    static GameObject CreateEffect(GameObject effectPrefab, GameObject effectOwner, bool wantToDestroy = true, float rescaler = -1f)
    {
        if (effectPrefab == null)
        {
            return null;
        }

        GameObject resultEffect = null;

        if (effectOwner == null)
        {
            // Without an owner the clone keeps the prefab's own placement and ends up at the scene
            // root.
            resultEffect = GameObject.Instantiate(effectPrefab) as GameObject;
        }
        else
        {
            // Create new effect
            resultEffect = GameObject.Instantiate(effectPrefab,
                                                  effectOwner.transform.position,
                                                  Quaternion.identity) as GameObject;
        }

        if (resultEffect == null)
        {
            return null;
        }

        ParticleScaler scaler = resultEffect.GetComponent<ParticleScaler>();
        if (scaler == null)
        {
            scaler = resultEffect.AddComponent<ParticleScaler>();
        }

        // The default of -1 skips rescaling; for example, a rescaler of 2 with a particleScale of
        // 0.5 calls SetScale(1).
        if (rescaler > 0)
        {
            // 파티클 초기 Prefab을 그릴메시 간격에 따라 스케일 영향을 받게않게 초기화함.
            rescaler = rescaler * scaler.particleScale;
            scaler.SetScale(rescaler);
        }

        // ETC fx은 자동으로 destory 됨.
        if (wantToDestroy == true &&
            effectPrefab.name.StartsWith("ETC_") == false)
        {
            // Prefabs whose names start with ETC_ skip this step; for the rest, an existing timer
            // is reused and enabled rather than duplicated.
            DestoryEffectTimer destoryer = resultEffect.GetComponent<DestoryEffectTimer>();

            if (destoryer == null)
            {
                destoryer = resultEffect.AddComponent<DestoryEffectTimer>();
            }

            destoryer.enabled = true;
        }

        Transform effectTransform = resultEffect.transform;
        Transform prefabTransform = effectPrefab.transform;

        // Once parented, the local position and rotation are overwritten with the prefab's values,
        // so the final placement is the prefab's offset relative to the owner and the
        // instantiation position is replaced.
        effectTransform.parent = effectOwner != null ? effectOwner.transform : null;
        effectTransform.localPosition = prefabTransform.localPosition;
        effectTransform.localRotation = prefabTransform.localRotation;

        ResourceManager.RestoreShader(resultEffect);

        return resultEffect;
    }

    /// <summary>
    /// Does nothing when there is no effect or no manager, for example when GameApp is absent.
    /// </summary>
    static void RegisterEffect(GameObject effectGo)
    {
        if (effectGo == null || instance == null)
        {
            return;
        }

        // Set effect's parent to EffectManager(to Register)
        effectGo.transform.parent = instance.transform;

        // Set destory compoentn
        if (effectGo.GetComponent<DestoryEffectTimer>() == null)
        {
            effectGo.AddComponent<DestoryEffectTimer>();
        }
    }

    /// <summary>
    /// Every material on every renderer under go is switched to Transparent/VertexLit before
    /// LeanTween fades the renderer's GameObject to alpha over tweeningTime; a time of 0 is the
    /// default.
    /// </summary>
    public static void SetAlpha(GameObject go, float alpha, float tweeningTime = 0f)
    {
        Renderer[] rendererArray = go.GetComponentsInChildren<Renderer>();
        foreach (Renderer GO in rendererArray)
        {
            foreach (Material mat in GO.materials)
            {
                if (mat.shader.name != "Transparent/VertexLit")
                {
                    mat.shader = Shader.Find("Transparent/VertexLit");
                }

                LeanTween.alpha(GO.gameObject, alpha, tweeningTime);
            }
        }
    }

    /// <summary>
    /// Instantiates the critical-damage prefab from the WidgetGUIPrefabs window, places it under
    /// the game GUI using the prefab's transform, and shows it; it is not tracked afterwards.
    /// </summary>
    public static void PlayHeavyDamageEffect()
    {
        WidgetGUIPrefabs prefabTable = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        GameObject effect = GameObject.Instantiate(prefabTable.criticalDamagedPrefab) as GameObject;
        UtilFunc.SetTransform(effect.gameObject, GUIManager.instance.uiGameGUI.transform, prefabTable.criticalDamagedPrefab.transform);
        effect.SetActive(true);
    }

    /// <summary>
    /// Destroys the manager's GameObject and component, then clears the cache so a later access
    /// builds a fresh manager.
    /// </summary>
    public static void Dispose()
    {
        if (_instance != null)
        {
            if (_instance.gameObject != null)
            {
                UtilFunc.Destroy(_instance.gameObject);
            }

            if (_instance != null)
            {
                Destroy(_instance);
            }

            _instance = null;
        }
    }

    /// <summary>
    /// Looks only at direct children of the manager, meaning registered effects; the substring
    /// match also catches instance names with the "(Clone)" suffix Unity adds.
    /// </summary>
    public void ReduceDestroyTimeEffect(string effectName)
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform childTransform = transform.GetChild(i);
            if (childTransform == null)
            {
                continue;
            }
            if (childTransform.name.Contains(effectName))
            {
                DestoryEffectTimer destoryer = childTransform.GetComponent<DestoryEffectTimer>();
                if (destoryer == null)
                {
                    continue;
                }
                // Children without a timer are skipped; every matching child that has one gets a
                // destoryTime of zero.
                destoryer.destoryTime = 0f;
            }
        }
    }

    public void AddUIDepthEffect(GameObject effect)
    {
        if (effect == null)
            return;

        // A new effect starts hidden if any caller is currently hiding UI-depth effects, so it
        // matches the others.
        if (_deactiveEffectCallerList.Count > 0)
            effect.SetActive(false);

        _uiDepthEffects.Add(effect);
    }

    public void RemoveUIDepthEffect(GameObject effect)
    {
        if (effect == null)
            return;

        // Removes only the first occurrence; AddUIDepthEffect does not prevent duplicates.
        _uiDepthEffects.Remove(effect);
    }

    /// <summary>
    /// Behaves like a reference count keyed by caller; for example, if A and B hide effects, the
    /// list is [A,B], A showing leaves [B] and changes nothing, and B showing empties the list and
    /// shows every effect.
    /// </summary>
    public void SetActiveAllUIDepthEffect(object caller, bool isActive)
    {
        if (isActive)
        {
            for (int idx = 0; idx < _deactiveEffectCallerList.Count; ++idx)
            {
                if (_deactiveEffectCallerList[idx] != caller)
                    continue;

                _deactiveEffectCallerList.RemoveAt(idx);
                break;
            }

            // Another caller still wants the effects hidden, so the effects are left unchanged.
            if (_deactiveEffectCallerList.Count > 0)
                return;
        }
        else
        {
            bool result = false;
            for (int idx = 0; idx < _deactiveEffectCallerList.Count; ++idx)
            {
                if (_deactiveEffectCallerList[idx] != caller)
                    continue;

                result = true;
                break;
            }

            // A caller is recorded at most once, so repeated hide calls need only a single show
            // call.
            if (!result)
                _deactiveEffectCallerList.Add(caller);
        }

        // Iterates backwards so that RemoveAt on destroyed entries does not skip the next element.
        for (int idx = _uiDepthEffects.Count - 1; idx >= 0; --idx)
        {
            if (_uiDepthEffects[idx] == null)
                _uiDepthEffects.RemoveAt(idx);
            else
                _uiDepthEffects[idx].SetActive(isActive);
        }
    }

    #endregion
}
