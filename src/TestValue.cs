/*
 * Inspector-driven debug hooks. Each frame, Update checks a set of bool fields, clears any that
 * are set, and runs the matching action once, using code, codesub and state as arguments. Awake
 * stores the most recent instance in a static field for global access.
 */
using UnityEngine;
using System.Collections;

public class TestValue : MonoBehaviour
{
    private static TestValue _instance;

    public static TestValue Instance
    {
        get { return _instance; }
    }

    public int testValue;
    public int testValue2;
    public bool reset;

    public int code;
    public int codesub;

    public GuideQuestSubState state;

    public bool setCurrentQuest;

    public bool setState;

    public bool allClear;
    // Use this for initialization
    void Awake()
    {
        // The last instance to wake overwrites any earlier one.
        _instance = this;
    }
	
    // Update is called once per frame
    void Update()
    {
        // The reset flag is only cleared; nothing else happens.
        if (reset)
        {
            reset = false;
        }

        if(setCurrentQuest)
        {
            setCurrentQuest = false;
            SetCurrentQuest();
        } 

        if(setState)
        {
            setState = false;
            // The enum is narrowed to short for the network call.
            NetworkManager.instance.SendGuideQuestSubClear(code, codesub, (short)state);
        }

        if(allClear)
        {
            allClear = false;
            StartCoroutine(CompleteAll());
        }
    }

    /// <summary>
    /// Logs a single line when codesub is below 120 and then ends.
    /// </summary>
    IEnumerator CompleteAll()
    {
        while (codesub < 120)
        {
            Debug.LogError("NetworkManager.instance.SendGuideQuestSubClear " + codesub);
            yield break;
        }
    }

    public void SetCurrentQuest()
    {
        GuideQuestManager.instance.SetCurrentQuest(code, codesub);
    }
}
