using UnityEngine;
using System;


/// <summary>
/// Event enchant odds for one base enchant level and one event code. It holds five success values,
/// where 1.0 means 100% (so 0.25 is 25%), and five coin costs.
/// </summary>
[System.Serializable]
public class EventEquipSuccessProb {
    /// <summary>
    /// 기준 장비 마법부여단계
    /// </summary>
    public const byte iBaseEquipEnchant = 0; /// <summary>
    /// 이벤트코드
    /// </summary>
    public const byte iEventCode = 1; /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public const byte iEventProb1 = 2; /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public const byte iEventProb2 = 3; /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public const byte iEventProb3 = 4; /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public const byte iEventProb4 = 5; /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public const byte iEventProb5 = 6;
    /// <summary>
    /// Column 7, coinCost1. The numbers 1 to 5 pair with eventProb1 to eventProb5.
    /// </summary>
    public const byte iCoinCost1 = 7; /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public const byte iCoinCost2 = 8; /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public const byte iCoinCost3 = 9; /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public const byte iCoinCost4 = 10; /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public const byte iCoinCost5 = 11;
   
    /// <summary>
    /// 기준 장비 마법부여단계
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _baseEquipEnchant;
    /// <summary>
    /// 이벤트코드
    /// </summary>
    [UnityEngine.SerializeField]
    private int _eventCode;
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    [UnityEngine.SerializeField]
    private float _eventProb1;
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    [UnityEngine.SerializeField]
    private float _eventProb2;
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    [UnityEngine.SerializeField]
    private float _eventProb3;
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    [UnityEngine.SerializeField]
    private float _eventProb4;
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    [UnityEngine.SerializeField]
    private float _eventProb5;
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    [UnityEngine.SerializeField]
    private int _coinCost1;
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    [UnityEngine.SerializeField]
    private int _coinCost2;
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    [UnityEngine.SerializeField]
    private int _coinCost3;
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    [UnityEngine.SerializeField]
    private int _coinCost4;
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    [UnityEngine.SerializeField]
    private int _coinCost5;
    
    public EventEquipSuccessProb() { }// end constructor

    /// <summary>
    /// 기준 장비 마법부여단계
    /// </summary>
    public byte baseEquipEnchant {
        get { return _baseEquipEnchant; }
        set { _baseEquipEnchant = value; }
    }
    /// <summary>
    /// 이벤트코드
    /// </summary>
    public int eventCode {
        get { return _eventCode; }
        set { _eventCode = value; }
    }
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public float eventProb1 {
        get { return _eventProb1; }
        set { _eventProb1 = value; }
    }
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public float eventProb2 {
        get { return _eventProb2; }
        set { _eventProb2 = value; }
    }
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public float eventProb3 {
        get { return _eventProb3; }
        set { _eventProb3 = value; }
    }
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public float eventProb4 {
        get { return _eventProb4; }
        set { _eventProb4 = value; }
    }
    /// <summary>
    /// 이벤트코드 기준 마법부여단계에서의 성공을 수치로 나타낼 때 그 수치 1.0이 100%
    /// </summary>
    public float eventProb5 {
        get { return _eventProb5; }
        set { _eventProb5 = value; }
    }
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public int coinCost1 {
        get { return _coinCost1; }
        set { _coinCost1 = value; }
    }
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public int coinCost2 {
        get { return _coinCost2; }
        set { _coinCost2 = value; }
    }
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public int coinCost3 {
        get { return _coinCost3; }
        set { _coinCost3 = value; }
    }
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public int coinCost4 {
        get { return _coinCost4; }
        set { _coinCost4 = value; }
    }
    /// <summary>
    /// 마법부여 실패 시 강화경험치 재화
    /// </summary>
    public int coinCost5 {
        get { return _coinCost5; }
        set { _coinCost5 = value; }
    }

    /// <summary>
    /// A null reader or an empty record leaves the fields unchanged. Probabilities are read as
    /// floats and are not clamped to the range 0 to 1.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null || reader.IsRecordEmpty()) return;

        this.baseEquipEnchant = reader.GetField<byte>(0); this.eventCode = reader.GetField<int>(1); this.eventProb1 = reader.GetField<float>(2); this.eventProb2 = reader.GetField<float>(3); this.eventProb3 = reader.GetField<float>(4); this.eventProb4 = reader.GetField<float>(5); this.eventProb5 = reader.GetField<float>(6); this.coinCost1 = reader.GetField<int>(7); this.coinCost2 = reader.GetField<int>(8); this.coinCost3 = reader.GetField<int>(9); this.coinCost4 = reader.GetField<int>(10); this.coinCost5 = reader.GetField<int>(11);
    } // end ReadData

    /// <summary>
    /// Indexes 2 to 6 are the probabilities and 7 to 11 the coin costs; anything else gives null.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case 0: return this.baseEquipEnchant;
            case 1: return this.eventCode;
            case 2: return this.eventProb1;
            case 3: return this.eventProb2;
            case 4: return this.eventProb3;
            case 5: return this.eventProb4;
            case 6: return this.eventProb5;
            case 7: return this.coinCost1;
            case 8: return this.coinCost2;
            case 9: return this.coinCost3;
            case 10: return this.coinCost4;
            case 11: return this.coinCost5;
            default: return null;
        }
    } // end GetValueAtIndex

    /// <summary>
    /// Copies all twelve columns into other; other must not be null.
    /// </summary>
    public void CopyTo(EventEquipSuccessProb other) {
        other.baseEquipEnchant = this.baseEquipEnchant;
        other.eventCode = this.eventCode;
        other.eventProb1 = this.eventProb1;
        other.eventProb2 = this.eventProb2;
        other.eventProb3 = this.eventProb3;
        other.eventProb4 = this.eventProb4;
        other.eventProb5 = this.eventProb5;
        other.coinCost1 = this.coinCost1;
        other.coinCost2 = this.coinCost2;
        other.coinCost3 = this.coinCost3;
        other.coinCost4 = this.coinCost4;
        other.coinCost5 = this.coinCost5;
    } // end CopyTo

} // end class
