using UnityEngine;
using System;


/// <summary>
/// One event shop row: the shop, its type, a % multiplier, and the start and end times kept as
/// strings.
/// </summary>
[System.Serializable]
public class EventDate {
    /// <summary>
    /// 이벤트번호
    /// </summary>
    public const byte iEventNo = 0; /// <summary>
    /// shopid
    /// </summary>
    public const byte iShopId = 1; /// <summary>
    /// 이벤트 상점 타입
    /// </summary>
    public const byte iShopType = 2; /// <summary>
    /// % 배율
    /// </summary>
    public const byte iTypeValue = 3; /// <summary>
    /// 시작일시 yyyy/MM/dd HH:mm:ss
    /// </summary>
    public const byte iStartDate = 4;
    /// <summary>
    /// Column 5, endDate, kept as a raw string.
    /// </summary>
    public const byte iEndDate = 5;
   
    /// <summary>
    /// 이벤트번호
    /// </summary>
    [UnityEngine.SerializeField]
    private int _eventNo;
    /// <summary>
    /// shopid
    /// </summary>
    [UnityEngine.SerializeField]
    private int _shopId;
    /// <summary>
    /// 이벤트 상점 타입
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _shopType;
    /// <summary>
    /// % 배율
    /// </summary>
    [UnityEngine.SerializeField]
    private float _typeValue;
    /// <summary>
    /// 시작일시 yyyy/MM/dd HH:mm:ss
    /// </summary>
    [UnityEngine.SerializeField]
    private string _startDate;
    [UnityEngine.SerializeField]
    private string _endDate;
    
    public EventDate() { }// end constructor

    /// <summary>
    /// 이벤트번호
    /// </summary>
    public int eventNo {
        get { return _eventNo; }
        set { _eventNo = value; }
    }
    /// <summary>
    /// shopid
    /// </summary>
    public int shopId {
        get { return _shopId; }
        set { _shopId = value; }
    }
    /// <summary>
    /// 이벤트 상점 타입
    /// </summary>
    public byte shopType {
        get { return _shopType; }
        set { _shopType = value; }
    }
    /// <summary>
    /// % 배율
    /// </summary>
    public float typeValue {
        get { return _typeValue; }
        set { _typeValue = value; }
    }
    /// <summary>
    /// 시작일시 yyyy/MM/dd HH:mm:ss
    /// </summary>
    public string startDate {
        get { return _startDate; }
        set { _startDate = value; }
    }
    public string endDate {
        get { return _endDate; }
        set { _endDate = value; }
    }

    /// <summary>
    /// A null reader or an empty record leaves the fields unchanged. The dates are not checked
    /// against any format.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null || reader.IsRecordEmpty()) return;

        this.eventNo = reader.GetField<int>(0); this.shopId = reader.GetField<int>(1); this.shopType = reader.GetField<byte>(2); this.typeValue = reader.GetField<float>(3); this.startDate = reader.GetField<string>(4); this.endDate = reader.GetField<string>(5);
    } // end ReadData

    /// <summary>
    /// Any index outside 0 to 5 gives null.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case 0: return this.eventNo;
            case 1: return this.shopId;
            case 2: return this.shopType;
            case 3: return this.typeValue;
            case 4: return this.startDate;
            case 5: return this.endDate;
            default: return null;
        }
    } // end GetValueAtIndex

    /// <summary>
    /// Copies every column into other; other must not be null.
    /// </summary>
    public void CopyTo(EventDate other) {
        other.eventNo = this.eventNo;
        other.shopId = this.shopId;
        other.shopType = this.shopType;
        other.typeValue = this.typeValue;
        other.startDate = this.startDate;
        other.endDate = this.endDate;
    } // end CopyTo

} // end class
