using UnityEngine;
using System;


/// <summary>
/// One event row. StartDate and endDate stay as the raw CSV strings and are not parsed here.
/// </summary>
[System.Serializable]
public class EventData {
    /// <summary>
    /// 이벤트번호
    /// </summary>
    public const byte iEventCode = 0; /// <summary>
    /// 이벤트타입
    /// </summary>
    public const byte iEventType = 1; /// <summary>
    /// 이벤트 상점 사용타입
    /// </summary>
    public const byte iEventUsetype = 2; /// <summary>
    /// StringDate형태
    /// </summary>
    public const byte iStartDate = 3; /// <summary>
    /// StringDate형태
    /// </summary>
    public const byte iEndDate = 4; /// <summary>
    /// 화폐 아이콘
    /// </summary>
    public const byte iCoinImg = 5; /// <summary>
    /// 이벤트 화폐이미지
    /// </summary>
    public const byte iCoocooImg = 6; /// <summary>
    /// 이벤트타이틀
    /// </summary>
    public const byte iEventTitle = 7; /// <summary>
    /// 화폐명
    /// </summary>
    public const byte iCoinName = 8;
   
    /// <summary>
    /// 이벤트번호
    /// </summary>
    [UnityEngine.SerializeField]
    private int _eventCode;
    /// <summary>
    /// 이벤트타입
    /// </summary>
    [UnityEngine.SerializeField]
    private int _eventType;
    /// <summary>
    /// 이벤트 상점 사용타입
    /// </summary>
    [UnityEngine.SerializeField]
    private int _eventUsetype;
    /// <summary>
    /// StringDate형태
    /// </summary>
    [UnityEngine.SerializeField]
    private string _startDate;
    /// <summary>
    /// StringDate형태
    /// </summary>
    [UnityEngine.SerializeField]
    private string _endDate;
    /// <summary>
    /// 화폐 아이콘
    /// </summary>
    [UnityEngine.SerializeField]
    private string _coinImg;
    /// <summary>
    /// 이벤트 화폐이미지
    /// </summary>
    [UnityEngine.SerializeField]
    private string _coocooImg;
    /// <summary>
    /// 이벤트타이틀
    /// </summary>
    [UnityEngine.SerializeField]
    private string _eventTitle;
    /// <summary>
    /// 화폐명
    /// </summary>
    [UnityEngine.SerializeField]
    private string _coinName;
    
    public EventData() { }// end constructor

    /// <summary>
    /// 이벤트번호
    /// </summary>
    public int eventCode {
        get { return _eventCode; }
        set { _eventCode = value; }
    }
    /// <summary>
    /// 이벤트타입
    /// </summary>
    public int eventType {
        get { return _eventType; }
        set { _eventType = value; }
    }
    /// <summary>
    /// 이벤트 상점 사용타입
    /// </summary>
    public int eventUsetype {
        get { return _eventUsetype; }
        set { _eventUsetype = value; }
    }
    /// <summary>
    /// StringDate형태
    /// </summary>
    public string startDate {
        get { return _startDate; }
        set { _startDate = value; }
    }
    /// <summary>
    /// StringDate형태
    /// </summary>
    public string endDate {
        get { return _endDate; }
        set { _endDate = value; }
    }
    /// <summary>
    /// 화폐 아이콘
    /// </summary>
    public string coinImg {
        get { return _coinImg; }
        set { _coinImg = value; }
    }
    /// <summary>
    /// 이벤트 화폐이미지
    /// </summary>
    public string coocooImg {
        get { return _coocooImg; }
        set { _coocooImg = value; }
    }
    /// <summary>
    /// 이벤트타이틀
    /// </summary>
    public string eventTitle {
        get { return _eventTitle; }
        set { _eventTitle = value; }
    }
    /// <summary>
    /// 화폐명
    /// </summary>
    public string coinName {
        get { return _coinName; }
        set { _coinName = value; }
    }

    /// <summary>
    /// A null reader or an empty record leaves the fields unchanged. All columns are read as plain
    /// decimal values or strings, with no hex conversion.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null || reader.IsRecordEmpty()) return;

        this.eventCode = reader.GetField<int>(0); this.eventType = reader.GetField<int>(1); this.eventUsetype = reader.GetField<int>(2); this.startDate = reader.GetField<string>(3); this.endDate = reader.GetField<string>(4); this.coinImg = reader.GetField<string>(5); this.coocooImg = reader.GetField<string>(6); this.eventTitle = reader.GetField<string>(7); this.coinName = reader.GetField<string>(8);
    } // end ReadData

    /// <summary>
    /// Any index outside 0 to 8 gives null.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case 0: return this.eventCode;
            case 1: return this.eventType;
            case 2: return this.eventUsetype;
            case 3: return this.startDate;
            case 4: return this.endDate;
            case 5: return this.coinImg;
            case 6: return this.coocooImg;
            case 7: return this.eventTitle;
            case 8: return this.coinName;
            default: return null;
        }
    } // end GetValueAtIndex

    /// <summary>
    /// Copies every column into other; other must not be null.
    /// </summary>
    public void CopyTo(EventData other) {
        other.eventCode = this.eventCode;
        other.eventType = this.eventType;
        other.eventUsetype = this.eventUsetype;
        other.startDate = this.startDate;
        other.endDate = this.endDate;
        other.coinImg = this.coinImg;
        other.coocooImg = this.coocooImg;
        other.eventTitle = this.eventTitle;
        other.coinName = this.coinName;
    } // end CopyTo

} // end class
