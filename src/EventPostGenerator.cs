/*
 * Delays and merges refreshes on EventGenerator: repeated requests restart one ten-second timer,
 * and Clear cancels any pending one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventPostGenerator : MonoBehaviour
{   
    private static EventPostGenerator _instance;

    public static EventPostGenerator instance
    {
        get { return _instance; }
    }

    public void Awake()
    {
        _instance = this;
    }

    public void Clear()
    {
        StopAllCoroutines();
    }

    public void UpdateDimensionBreakMatchingPP()
    {
        // Stopping by name before restarting makes a burst of calls yield a single refresh, ten
        // seconds after the last call.
        StopCoroutine("CoDelayUpdateDimensionBreakMatchingPP");
        StartCoroutine("CoDelayUpdateDimensionBreakMatchingPP");
    }

    IEnumerator CoDelayUpdateDimensionBreakMatchingPP()
    {
        yield return new WaitForSeconds(10f);
        EventGenerator.instance.UpdateDimensionBreakMatchingPPRefresh();
    }
}
