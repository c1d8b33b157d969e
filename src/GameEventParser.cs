/*
 * Converts game event data to and from text made of fields joined by a separator. The writer
 * methods return one or more fields, each followed by the separator, so callers can concatenate
 * them into a record. The reader methods take the split string array and an index. The Create
 * methods move a shared ref counter forward as they consume fields, and they add the matching
 * param component to a GameObject. The enum readers compare trimmed text against member names and
 * fall back to a fixed default when nothing matches. Each writer and its Create counterpart must
 * keep the same field order, or every later field is read at the wrong index.
 */
using UnityEngine;
using System;

public class GameEventParser : MonoBehaviour
{
    #region 파서 기본구문

    /// <summary>
    /// This is appended after every written field, including the last, so a record always ends with
    /// a separator, as in "A|B|".
    /// </summary>
    public static string strspliter = "|";

    public static string StrdataSpliter(string orgdata)
    {
        return orgdata + strspliter;
    }
    public static string StrdataObjectSpliter(GameObject objectdata)
    {
        // A null object still writes an empty slot, which keeps the positions of later fields
        // aligned. Unity's == null is also true for a destroyed object, so a destroyed object
        // writes an empty slot too.
        if (objectdata == null)
        {
            return string.Empty + strspliter;
        }
        else
        {
            return objectdata.name + strspliter;
        }
    }

    /// <summary>
    /// Follows the same slot-keeping rule as StrdataObjectSpliter, but writes the event's name.
    /// </summary>
    public static string StrDataGameEventSpliter(GameEvent eventdata)
    {
        if(eventdata == null)
        {
            return string.Empty + strspliter;
        }
        else
        {
            return eventdata.name + strspliter;
        }
    }

    /// <summary>
    /// Writes the concrete type name, then that type's fields in the order CreateTweenParam reads
    /// them back. For a scale param with key "s" and value 1.5, the result is
    /// "TweeningScaleParam|s|1.5|". A null or unrecognised param writes one empty slot, which
    /// CreateTweenParam consumes as a type name that matches nothing.
    /// </summary>
    public static string StrDataTweeningObjectParam(TweeningParam tweeningParam)
    {
        if (tweeningParam is TweeningObjectParam)
        {
            TweeningObjectParam tweeningData = tweeningParam as TweeningObjectParam;
            return tweeningData.GetType().Name + strspliter + tweeningData.keyObjectName + strspliter + tweeningData.valueObjectName + strspliter;
        }
        else if (tweeningParam is TweeningTileParam)
        {
            TweeningTileParam tweeningData = tweeningParam as TweeningTileParam;
            return tweeningData.GetType().Name + strspliter + tweeningData.tileObjectName + strspliter;
        }
        else if (tweeningParam is TweeningVectorParam)
        {
            TweeningVectorParam tweeningData = tweeningParam as TweeningVectorParam;
            // The vector is written as three separate float fields (x, y, z), matching the three
            // GetStrTypeFloat reads in CreateTweenParam.
            return tweeningData.GetType().Name + strspliter + tweeningData.keyVector + strspliter + tweeningData.valueVector.x.ToString() + strspliter + tweeningData.valueVector.y.ToString() + strspliter + tweeningData.valueVector.z.ToString() + strspliter;
        }
        else if (tweeningParam as TweeningScaleParam)
        {
            TweeningScaleParam tweeningData = tweeningParam as TweeningScaleParam;
            return tweeningData.GetType().Name + strspliter + tweeningData.keyScale + strspliter + tweeningData.scaleValue.ToString() + strspliter;
        }
        return string.Empty + strspliter;
    }

    #endregion 파서 기본구문

    #region 실데이터 파싱

    /// <summary>
    /// This is a bounds-checked read. An index at or past the end gives an empty string instead of
    /// throwing, so a short record reads as empty trailing fields. A null element is returned as
    /// null.
    /// </summary>
    public static string GetStrDataCheck(string[] strdata, int index)
    {
        if (strdata.Length <= index)
        {
            return string.Empty;
        }

        return strdata[index];
    }

    /// <summary>
    /// Works like GetStrDataCheck, but also turns a null element into an empty string.
    /// </summary>
    public static string GetStrDataCheckWithEmpty(string[] strdata, int index)
    {
        if (strdata.Length <= index)
        {
            return string.Empty;
        }
        if(string.IsNullOrEmpty(strdata[index]) == false)
        {
            return strdata[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// There are three outcomes. A missing or empty field gives Int32.MaxValue, and text that won't
    /// parse gives 0, because TryParse leaves 0 on failure. For example, "12" gives 12, "abc" gives
    /// 0, and an index past the end gives Int32.MaxValue.
    /// </summary>
    public static int GetStrTypeInt(string[] strdata, int index)
    {
        string convertInt = GetStrDataCheck(strdata, index);
        if(convertInt == string.Empty)
        {
            return Int32.MaxValue;
        }

        int intData = 0;
        if (int.TryParse(convertInt, out intData))
        {
            return intData;
        }
        return intData;
    }

    /// <summary>
    /// Follows the same pattern, but a missing field gives 255. Text outside 0 to 255, such as
    /// "300", fails TryParse and gives 0.
    /// </summary>
    public static byte GetStrTypeByte(string[] strdata, int index)
    {
        string convertInt = GetStrDataCheck(strdata, index);
        if(convertInt == string.Empty)
        {
            return 255;
        }

        byte byteData = 0;
        if (byte.TryParse(convertInt, out byteData))
        {
            return byteData;
        }
        return byteData;
    }

    /// <summary>
    /// A missing field gives Single.MaxValue, and text that won't parse gives 0f.
    /// </summary>
    public static float GetStrTypeFloat(string[] strdata, int index)
    {
        string convertInt = GetStrDataCheck(strdata, index);
        if (convertInt == string.Empty)
        {
            return Single.MaxValue;
        }

        float floatData = 0f;
        if (float.TryParse(convertInt, out floatData))
        {
            return floatData;
        }
        return floatData;
    }

    /// <summary>
    /// This is a substring test, so any text containing "True" or "true", such as "isTrue", reads
    /// as true. Other non-empty text reads as false. A missing field returns IsEmptySetValue.
    /// </summary>
    public static bool GetStrTypeBool(string[] strdata, int index, bool IsEmptySetValue = false)
    {
        string convertInt = GetStrDataCheck(strdata, index);
        if(convertInt == string.Empty)
        {
            return IsEmptySetValue;
        }

        if (convertInt.Contains("True") || convertInt.Contains("true"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks the enum values from easeInQuad up to punch by incrementing, so it only finds names
    /// within that range of values. The input isn't trimmed, unlike in the other readers, so
    /// "easeInQuad " with a trailing space falls through to linear.
    /// </summary>
    public static iTween.EaseType GetEaseType(string str)
    {
        for (iTween.EaseType easeType = iTween.EaseType.easeInQuad; easeType <= iTween.EaseType.punch; easeType++)
        {
            if (str.Equals(easeType.ToString()))
            {
                return easeType;
            }
        }
        return iTween.EaseType.linear;
    }

    /// <summary>
    /// Trims the text, then matches it against the names from none to pingPong. Anything else gives
    /// none.
    /// </summary>
    public static iTween.LoopType GetLoopType(string str)
    {
        str = str.Trim();
        for(iTween.LoopType loopType = iTween.LoopType.none; loopType <= iTween.LoopType.pingPong; loopType++)
        {
            if(str.Equals(loopType.ToString()))
            {
                return loopType;
            }
        }
        return iTween.LoopType.none;
    }


    /// <summary>
    /// Does an exact, case-sensitive match against every TweeningType name. Enum.Parse receives a
    /// name taken from GetNames, so it cannot fail. When nothing matches, the result is MoveTo.
    /// </summary>
    public static TweeningType GetMoveType(string strTypeData)
    {
        strTypeData = strTypeData.Trim();
        string[] names = Enum.GetNames(typeof(TweeningType));
        for (int index = 0; index < names.Length; index++)
        {
            if (strTypeData.Equals(names[index]))
            {
                return (TweeningType)System.Enum.Parse(typeof(TweeningType), names[index]);
            }
        }
        return TweeningType.MoveTo;
    }

    /// <summary>
    /// Only two names are recognised. Anything else, including empty text, gives None.
    /// </summary>
    public static SpawningCameraActionType GetSpawningCameraActionType(string strdata)
    {
        strdata = strdata.Trim();
        if (strdata.Equals(SpawningCameraActionType.MoveToSpawningObject.ToString()))
        {
            return SpawningCameraActionType.MoveToSpawningObject;
        }
        else if (strdata.Equals(SpawningCameraActionType.MoveToSpecificTile.ToString()))
        {
            return SpawningCameraActionType.MoveToSpecificTile;
        }
        return SpawningCameraActionType.None;
    }

    /// <summary>
    /// Only the exact text "None" gives None. Every other value, even empty text, gives Teleport.
    /// </summary>
    public static SpawnTeleport GetSpawnTeleport(string strdata)
    {
        strdata = strdata.Trim();
        if (strdata.Equals(SpawnTeleport.None.ToString()))
        {
            return SpawnTeleport.None;
        }
        else
        {
            return SpawnTeleport.Teleport;
        }
    }

    /// <summary>
    /// Only "Create" gives Create. Any other text, including empty text, gives Destroy.
    /// </summary>
    public static CreationType GetCreationTypeStr(string strdata)
    {
        strdata = strdata.Trim();
        if (strdata.Equals(CreationType.Create.ToString()))
        {
            return CreationType.Create;
        }
        else
        {
            return CreationType.Destroy;
        }
    }

    /// <summary>
    /// GameStage and GameCamera are recognised, and all other text gives None.
    /// </summary>
    public static SpecificObjectType GetSpecificObjectType(string specifidata)
    {
        SpecificObjectType returntype = SpecificObjectType.None;
        specifidata = specifidata.Trim();
        if (specifidata.Equals(SpecificObjectType.GameStage.ToString()))
        {
            returntype = SpecificObjectType.GameStage;
        }
        else if (specifidata.Equals(SpecificObjectType.GameCamera.ToString()))
        {
            returntype = SpecificObjectType.GameCamera;
        }
        return returntype;
    }

    /// <summary>
    /// Unknown names fall back to None, the same result as the explicit text "None".
    /// </summary>
    public static StageObjectType GetStageObjectType(string specficdata)
    {
        specficdata = specficdata.Trim();
        StageObjectType returntype = StageObjectType.None;
        if (specficdata.Equals(StageObjectType.MapItem.ToString()))
        {
            returntype = StageObjectType.MapItem;
        }
        else if (specficdata.Equals(StageObjectType.MapObject.ToString()))
        {
            returntype = StageObjectType.MapObject;
        }
        else if (specficdata.Equals(StageObjectType.Monster.ToString()))
        {
            returntype = StageObjectType.Monster;
        }
        else if (specficdata.Equals(StageObjectType.None.ToString()))
        {
            returntype = StageObjectType.None;
        }
        else if (specficdata.Equals(StageObjectType.Npc.ToString()))
        {
            returntype = StageObjectType.Npc;
        }
        else if (specficdata.Equals(StageObjectType.NpcPlayer.ToString()))
        {
            returntype = StageObjectType.NpcPlayer;
        }
        else if (specficdata.Equals(StageObjectType.NpcLordCharacter.ToString()))
        {
            returntype = StageObjectType.NpcLordCharacter;
        }
        else if (specficdata.Equals(StageObjectType.Player.ToString()))
        {
            returntype = StageObjectType.Player;
        }
        else if (specficdata.Equals(StageObjectType.TutorialPlayer.ToString()))
        {
            returntype = StageObjectType.TutorialPlayer;
        }
        else if (specficdata.Equals(StageObjectType.NightmareNPCPlayer.ToString()))
        {
            returntype = StageObjectType.NightmareNPCPlayer;
        }
        return returntype;
    }

    /// <summary>
    /// The result starts as SystemCampStart, so both unmatched text and the text "SystemCampStart"
    /// itself return that value.
    /// </summary>
    public static GameTurnQueryType GetGameTurnQueryType(string spliterdata)
    {
        spliterdata = spliterdata.Trim();
        GameTurnQueryType returntype = GameTurnQueryType.SystemCampStart;
        if (spliterdata.Equals(GameTurnQueryType.NpcCampEnd.ToString()))
        {
            returntype = GameTurnQueryType.NpcCampEnd;
        }
        else if (spliterdata.Equals(GameTurnQueryType.NpcCampEnd.ToString()))
        {
            returntype = GameTurnQueryType.NpcCampEnd;
        }
        else if (spliterdata.Equals(GameTurnQueryType.NpcCampStart.ToString()))
        {
            returntype = GameTurnQueryType.NpcCampStart;
        }
        else if (spliterdata.Equals(GameTurnQueryType.OpponentCampEnd.ToString()))
        {
            returntype = GameTurnQueryType.OpponentCampEnd;
        }
        else if (spliterdata.Equals(GameTurnQueryType.OpponentCampStart.ToString()))
        {
            returntype = GameTurnQueryType.OpponentCampStart;
        }
        else if (spliterdata.Equals(GameTurnQueryType.PlayerCampEnd.ToString()))
        {
            returntype = GameTurnQueryType.PlayerCampEnd;
        }
        else if (spliterdata.Equals(GameTurnQueryType.PlayerCampStart.ToString()))
        {
            returntype = GameTurnQueryType.PlayerCampStart;
        }
        else if (spliterdata.Equals(GameTurnQueryType.ReadyGame.ToString()))
        {
            returntype = GameTurnQueryType.ReadyGame;
        }
        else if (spliterdata.Equals(GameTurnQueryType.RoundEnd.ToString()))
        {
            returntype = GameTurnQueryType.RoundEnd;
        }
        else if (spliterdata.Equals(GameTurnQueryType.RoundStart.ToString()))
        {
            returntype = GameTurnQueryType.RoundStart;
        }
        else if (spliterdata.Equals(GameTurnQueryType.SystemCampEnd.ToString()))
        {
            returntype = GameTurnQueryType.SystemCampEnd;
        }
        return returntype;
    }

    #endregion 실데이터 파싱

    #region 공용 데이터


    /// <summary>
    /// Writes the type name followed by that type's fields in the order CreateParamData reads them;
    /// any other type or null writes one empty slot, which reads back as no param.
    /// </summary>
    public static string StrDataObjectPram(ObjectParam orgparam)
    {
        string rtnstr = string.Empty + strspliter;
        // The `as` result is used as a condition through Unity's Object bool conversion, so a
        // destroyed component also takes the empty-slot path.
        if (orgparam as ObjectInGameParam)
        {
            ObjectInGameParam atparam = (ObjectInGameParam)orgparam;
            rtnstr = StrdataSpliter(orgparam.GetType().Name);
            // The fields are written in the order tag, type, id. CreateParamData reads them in
            // this order and then reorders them for SelfSetupParamData.
            rtnstr += StrdataSpliter(atparam.editorTag);
            rtnstr += StrdataSpliter(atparam.editorobjectType.ToString());
            rtnstr += StrdataSpliter(atparam.editordataId.ToString());

        }
        else if (orgparam as SpecificObjectParam)
        {
            SpecificObjectParam atparam = (SpecificObjectParam)orgparam;
            rtnstr = StrdataSpliter(orgparam.GetType().Name);
            rtnstr += StrdataSpliter(atparam.objectType.ToString());
        }
        return rtnstr;
    }

    /// <summary>
    /// Reads the type-name field at datacount, then reads that type's fields. It adds the matching
    /// component to gobject, returns it through paramobject, and leaves datacount just past the
    /// last field read. For example, reading "TweeningVectorParam|pos|1|2|3|" from index 0 sets
    /// keyVector to "pos" and valueVector to (1,2,3), and leaves datacount at 5. An unknown or
    /// empty type name consumes one slot and leaves both paramobject and gobject unchanged.
    /// </summary>
    public static void CreateTweenParam(string[] datas, ref int datacount, GameObject gobject, ref TweeningParam paramobject)
    {
        // Matching uses the class names, the same names the writer emits through GetType().Name.
        // Renaming a tween param class therefore stops text written under the old name from
        // matching.
        Type objectTween = typeof(TweeningObjectParam);
        Type tileTween = typeof(TweeningTileParam);
        Type vectorTween = typeof(TweeningVectorParam);
        Type scaleTween = typeof(TweeningScaleParam);

        string message = string.Empty;

        message = GetStrDataCheck(datas, datacount++);
        if (message.Equals(objectTween.Name))
        {
            TweeningObjectParam tweeningData = gobject.AddComponent<TweeningObjectParam>();
            tweeningData.keyObjectName = GetStrDataCheck(datas, datacount++);
            tweeningData.valueObjectName = GetStrDataCheck(datas, datacount++);
            paramobject = tweeningData;
        }
        else if (message.Equals(tileTween.Name))
        {
            TweeningTileParam tileData = gobject.AddComponent<TweeningTileParam>();
            tileData.tileObjectName = GetStrDataCheck(datas, datacount++);
            paramobject = tileData;
        }
        else if (message.Equals(vectorTween.Name))
        {
            TweeningVectorParam vectorData = gobject.AddComponent<TweeningVectorParam>();
            vectorData.keyVector = GetStrDataCheck(datas, datacount++);
            Vector3 getOrgVector3data = Vector3.zero;
            getOrgVector3data.x = GetStrTypeFloat(datas, datacount++);
            getOrgVector3data.y = GetStrTypeFloat(datas, datacount++);
            getOrgVector3data.z = GetStrTypeFloat(datas, datacount++);
            vectorData.valueVector = getOrgVector3data;
            paramobject = vectorData;
        }
        else if (message.Equals(scaleTween.Name))
        {
            TweeningScaleParam scaleData = gobject.AddComponent<TweeningScaleParam>();
            scaleData.keyScale = GetStrDataCheck(datas, datacount++);
            scaleData.scaleValue = GetStrTypeFloat(datas, datacount++);
            paramobject = scaleData;
        }

        return;
    }

    /// <summary>
    /// Reads one type-name field. For a known type, it also reads that type's fields, adds a new
    /// component to gobject, and moves datacount past the fields. An empty slot, as
    /// StrDataObjectPram writes when there is no param, consumes only that slot and returns with
    /// outparam untouched.
    /// </summary>
    public static void CreateParamData(string[] strdata, GameObject gobject, ref int datacount, ref ObjectParam outparam)
    {
        string message = GetStrDataCheck(strdata, datacount++);

        if (message == string.Empty)
        {
            return;
        }

        Type bObjectIngame = typeof(ObjectInGameParam);
        if (message.Equals(bObjectIngame.Name))
        {
            ObjectInGameParam bComponent = gobject.AddComponent<ObjectInGameParam>();
            string d_editorTag = GetStrDataCheck(strdata, datacount++);
            string d_ObjectType = GetStrDataCheck(strdata, datacount++);
            string d_dataId = GetStrDataCheck(strdata, datacount++);
            outparam = bComponent;
            // The fields are read in the written order (tag, type, id) but passed to
            // SelfSetupParamData in the order type, id, tag.
            outparam.SelfSetupParamData(new string[] { d_ObjectType, d_dataId, d_editorTag });
        }

        // This is a separate if, not an else-if. It still compares the original type name, which
        // can't equal both class names, so at most one branch runs.
        bObjectIngame = typeof(SpecificObjectParam);
        if (message.Equals(bObjectIngame.Name))
        {
            SpecificObjectParam cComponent = gobject.AddComponent<SpecificObjectParam>();
            message = GetStrDataCheck(strdata, datacount++);
            outparam = cComponent;
            outparam.SelfSetupParamData(new string[] { message });
        }
    }
    #endregion 공용 데이터

    /// <summary>
    /// Trims the name first, so callers must pass a non-null string. A blank name returns null
    /// without searching, and so does a name that no child under Parent carries.
    /// </summary>
    public static GameObject FindGameObjectInParent(Transform Parent, string findobject)
    {
        findobject = findobject.Trim();
        if(findobject == string.Empty)
        {
            return null;
        }

        Transform gObjectTrans = UtilFunc.FindChildTransformWithName(Parent, findobject);
        if (gObjectTrans == null)
        {
            return null;
        }

        return gObjectTrans.gameObject;
    }

}
