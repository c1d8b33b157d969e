/*
 * On Awake, sets the attached UILabel to the CHARACTER-language string-table text whose value is
 * the serialized ID parsed as hex, or to an empty string when no entry matches.
 */
using UnityEngine;

public class CartoonScript : MonoBehaviour
{
    [SerializeField]
    private string  scriptStringID;

    private UILabel scriptLabel;

    //--------------------------------------------------------------------------------------------------
    private void Awake()
    {
        // A rejected ID leaves the label untouched.
        if (Global.IsInvalidValue(scriptStringID))
            return;

        int hexValue        = DataFunc.ConvertHexU32(scriptStringID);

        scriptLabel         = GetComponent<UILabel>();
        StringTableDefine m = StringTableDefineManager.GetDataWithValue((int)LanguageCode.CHARACTER, hexValue);
        if (m != null)
            scriptLabel.text    = m.text;
        else
            scriptLabel.text    = string.Empty;
    }
}
