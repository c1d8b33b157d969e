/*
 * Rescales the start size of every child particle system each time the object is enabled. The
 * factor depends on whether a GameStage instance exists, and sizes are always computed from the
 * first recorded originals, so repeated enables do not compound the scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleScaleSwitcher : MonoBehaviour
{
    #region enum

    public enum Location
    {
        /// <summary>
        /// Location stays None until the first OnEnable sets it.
        /// </summary>
        None = -1,
        Default = 0,
        Dungeon = 1,
    }

    #endregion

    #region serializable field

    [SerializeField]
    public float defaultParticleScaleFactor = 0.1f;
    
    [SerializeField]
    public float dungeonParticleScaleFactor = 19f;

    #endregion

    #region private field

    Location _location = Location.None;
    /// <summary>
    /// Keyed by each particle system's hash code; it holds the start size first seen for each
    /// particle system.
    /// </summary>
    Dictionary<int, float> originalStartSizeTable = new Dictionary<int, float>();

    #endregion

    #region property

    public Location location
    {
        get { return _location; }
    }
    #endregion

    #region private method
    void UpdateParticleScale()
    {
        float scaleFactor = 1;

        GameStage gameStage = GameStage.instance;
        if (gameStage != null)
        {
            // Any live GameStage counts as the dungeon; otherwise the default factor is used.
            _location = Location.Dungeon;
            scaleFactor = dungeonParticleScaleFactor;
        }
        else
        {
            _location = Location.Default;
            scaleFactor = defaultParticleScaleFactor;
        }

        ParticleSystem[] childrenParticleSystems = GetComponentsInChildren<ParticleSystem>();
        if (childrenParticleSystems != null)
        {
            // Original sizes are captured only once; particle systems added under this object
            // later are recorded when first seen.
            if (originalStartSizeTable.Count == 0)
            {
                foreach (ParticleSystem ps in childrenParticleSystems)
                {
                    if (ps != null)
                    {
                        int psid = ps.GetHashCode();
                        if (originalStartSizeTable.ContainsKey(psid) == false)
                        {
                            originalStartSizeTable.Add(psid, ps.startSize);
                        }
                    }
                }
            }

            foreach (ParticleSystem ps in childrenParticleSystems)
            {
                if (ps != null)
                {
                    int psid = ps.GetHashCode();
                    if (originalStartSizeTable.ContainsKey(psid) == false)
                    {
                        originalStartSizeTable.Add(psid, ps.startSize);
                    }
                    // The size comes from the stored original, so with an original of 2 the result
                    // is 38 in a dungeon (factor 19) and 0.2 elsewhere (factor 0.1), no matter how
                    // many times the object is re-enabled.
                    ps.startSize = originalStartSizeTable[psid] * scaleFactor;
                }
            }
        }
    }

    #endregion

    #region event handler

    void OnEnable()
    {
        UpdateParticleScale();
    }

    #endregion
}
