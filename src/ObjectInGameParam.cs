/*
 * Selects a stage character by its object type together with either a tag name or a data id. The
 * character is looked up through EventActionManager each time the selected object is read.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ObjectInGameParam : ObjectParam
{
    [SerializeField]
    private StageObjectType objectType = StageObjectType.Monster;
    [SerializeField]
    private int dataId = -1;
    [SerializeField]
    private string tagName = string.Empty;


    public string editorTag { get { return tagName; } private set { tagName = value; } }
    public StageObjectType editorobjectType { get { return objectType; } private set { objectType = value; } }
    public int editordataId { get { return dataId; } private set { dataId = value; } }

    public override GameObject selectedObject
    {
        get
        {
            // A non-empty tagName takes precedence over dataId; with dataId -1 and no tag nothing
            // is looked up. The setter ignores assignments.
            if (dataId == -1 && string.IsNullOrEmpty(tagName))
                return null;

            Character findChr = null;
            if(string.IsNullOrEmpty(tagName))
            {
                findChr = EventActionManager.instance.GetStageObjectWithDataId(objectType, dataId);
            }
            else
            {
                findChr = EventActionManager.instance.GetStageObjectWithTagname(objectType, tagName);
            }

            return findChr ? findChr.gameObject : null;
        }
        protected set
        {

        }
    }

    public override void SelfSetupParamData(params string[] datas)
    {
        // Expects object type, data id and tag name in that order; fewer than three entries leave
        // the fields unchanged.
        if (datas.Length < 3)
            return;

        objectType = GameEventParser.GetStageObjectType(datas[0]);
        dataId = int.Parse(datas[1]);
        tagName = datas[2];
    }
}
