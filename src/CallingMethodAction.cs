using UnityEngine;

/// <summary>
/// Event action that, once the delay has passed, sends a message by name to a scene object, falling
/// back to the stage object when none is found.
/// </summary>
public class CallingMethodAction : EventAction
{
    const string startFuncName = "StartGameGUI";
    const string episodFuncName = "EpisodeGameGUI";

    [SerializeField]
    string callmethodobjectname;
    [SerializeField]
    GameObject _calleeObject;
    [SerializeField]
    string _calleeMethod = startFuncName;
    [SerializeField]
    object _parameter;

    public GameObject calleeObject
    {
        get { return _calleeObject; }
        set { _calleeObject = value; }
    }
    public string calleeMethodName
    {
        get { return _calleeMethod; }
        set { _calleeMethod = value; }
    }
    public object parameter
    {
        get { return _parameter; }
        set { _parameter = value; }
    }

#region EventAction 구현부.
    /// <summary>
    /// Re-resolves the callee by name on every setup, so a reference set in the inspector is kept
    /// only when its name matches callmethodobjectname.
    /// </summary>
    public override void Setup()
    {
        //파싱(전처리)
        base.Setup();

        currentAccumTime = 0.0f;

        //파마리터(오브젝트 주소)가 있다면...
        if (calleeObject != null)
        {
            //만약 줘준 객체에 이름이 다른 경우 객체를 찾는다.
            if (!calleeObject.name.Equals(callmethodobjectname))
            {
                // GameObject.Find only returns active objects, so the callee may be null here and
                // is replaced by the stage object at completion.
                _calleeObject = GameObject.Find(callmethodobjectname);
            }
        }
        else //인스펙터에 값을 넣지 않는 평상 시.
        {
            _calleeObject = GameObject.Find(callmethodobjectname);
        }
    }
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        return currentAccumTime >= delay;
    }
    protected override void DoComplete()
    {
        //함수 이름이 없으면 함수 실행하지 않는다.
        if(string.IsNullOrEmpty(calleeMethodName))
        {
            return;
        }

        //호출 객체가 NULL 이면
        //스테이지 객체로 넣어준다..
        if (calleeObject == null)
        {
            calleeObject = GameStage.instance.gameObject;
        }

        //start Function Name 은 지워진 Function이다. 최후의 보루로서 기능...
        ChangeNameCalleMethod();

        // SendMessage needs a receiver with this method name on the callee object, and parameter
        // may be null.
        calleeObject.SendMessage(calleeMethodName, parameter);
    }
    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
     }
#endregion
    /// <summary>
    /// The method name is trimmed first so that a name with stray spaces still matches
    /// startFuncName.
    /// </summary>
    void ChangeNameCalleMethod()
    {
        //함수 이름에 공백 있을 시 제거
        calleeMethodName = calleeMethodName.Trim();

        //스테이지 시작 함수 이름 변경
        //Stage 진행 전에 실행 해주는 부분이 지워졌으므로 임시 방편으로 넣어둔다.
        if (calleeMethodName.Contains(startFuncName))
        {
            if (transform.parent == null)
                return;

            // Only actions placed under a parent whose name contains "GameEventStart" are
            // redirected to episodFuncName.
            if(transform.parent.name.Contains("GameEventStart"))
            {
                calleeMethodName = episodFuncName;
            }
        }
    }
#region EventAction 파일가져오고 내보내기...
    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        myAllData += GameEventParser.StrdataSpliter(callmethodobjectname);
        myAllData += GameEventParser.StrdataSpliter(calleeMethodName);

        return myAllData;
    }
    /// <summary>
    /// datas의 [Index]는 0이 이 액션의 [이벤트 타입 파일(Ex. GameEventAction000)]이다.
    /// </summary>
    /// <param name="datas"></param>
    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);

        string obejctNameTmp = GameEventParser.GetStrDataCheck(datas, index++);
        
        // When the object name is "Empty", both the object and the method name keep their current
        // values.
        if (!obejctNameTmp.Equals("Empty")) 
        {
            calleeObject = GameObject.Find(obejctNameTmp);
            if (calleeObject != null)
            {
                // callmethodobjectname is set only when the object was found, so Setup later
                // searches with the previous name.
                callmethodobjectname = calleeObject.name;
            }
            obejctNameTmp = GameEventParser.GetStrDataCheck(datas, index);
            calleeMethodName = obejctNameTmp;
        }

        return 0;
    }
    #endregion
}
