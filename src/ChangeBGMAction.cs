/*
 * Plays a background music track named by soundName once the action's delay has elapsed, and
 * stores that name through the event text format.
 */
using UnityEngine;

public class ChangeBGMAction : EventAction {

    [SerializeField]
    string soundName = string.Empty;

#region EventAction 구현부.
    public override void Setup()
    {
        //파싱(전처리)
        base.Setup();

        currentAccumTime = 0.0f;

    }
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    /// <summary>
    /// Completes once frame time accumulated since Setup reaches delay; a delay of zero or less
    /// passes at the first check.
    /// </summary>
    protected override bool IsCompletable()
    {
        if(currentAccumTime >= delay)
        {
            return true;
        }

        return false;
    }
    protected override void DoComplete()
    {
        SoundManager.PlayBGM(SoundSceneType.SceneByFileName, soundName);
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
     }
#endregion

#region EventAction 파일가져오고 내보내기...
    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();

        myAllData += GameEventParser.StrdataSpliter(soundName);
        return myAllData;
    }
    /// <summary>
    /// datas의 [Index]는 0이 이 액션의 [이벤트 타입 파일(Ex. GameEventAction000)]이다.
    /// </summary>
    /// <param name="datas"></param>
    public override int SelfSetupData(params string[] datas)
    {
        int index = base.SelfSetupData(datas);

        // soundName is the only field after the base data, matching what ExtractionSetupDataToStr
        // writes.
        soundName = GameEventParser.GetStrDataCheck(datas, index++);
        return 0;
    }
    #endregion
}
