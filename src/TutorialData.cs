/*
 * Holds one tutorial table row. ReadData fills it from a CSV record by the column constants,
 * GetValueAtIndex returns a field by the same numbers, and CopyTo duplicates it.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class TutorialData
{
    /// <summary>
    /// Column positions shared by ReadData and GetValueAtIndex, so a manager's fieldNo refers to
    /// the same column.
    /// </summary>
    public const byte iTutorialNo = 0;
    public const byte iQuestLink = 1;
    public const byte iTutorial = 2;
    public const byte iMenuCode = 3;

    //--------------------------------------
    [SerializeField]
    private int _tutorialNo;
    [SerializeField]
    private int _questLink;
    [SerializeField]
    private string _tutorial;
    [SerializeField]
    private int _menuCode;

    //--------------------------------------
    public int tutorialNo { get { return _tutorialNo; } set { _tutorialNo = value; } }
    public int questLink { get { return _questLink; } set { _questLink = value; } }
    public string tutorial { get { return _tutorial; } set { _tutorial = value; } }
    public int menuCode { get { return _menuCode; } set { _menuCode = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves every field unchanged.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        tutorialNo = reader.GetField<int>(iTutorialNo);
        questLink = reader.GetField<int>(iQuestLink);
        tutorial = reader.GetField<string>(iTutorial);
        // Unlike the other int fields, menuCode is read as raw text and passed through
        // DataFunc.ConvertHexU32.
        menuCode = DataFunc.ConvertHexU32(reader.GetField(iMenuCode));
    }

    /// <summary>
    /// Indexes outside 0 to 3 return null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iTutorialNo: return tutorialNo;
            case iQuestLink: return questLink;
            case iTutorial: return tutorial;
            case iMenuCode: return menuCode;

            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all four fields of other, which must be non-null.
    /// </summary>
    public void CopyTo(TutorialData other)
    {
        other.tutorialNo = tutorialNo;
        other.questLink = questLink;
        other.tutorial = tutorial;
        other.menuCode = menuCode;
    }
}
