/*
 * Plain holder that pairs a LordMastery with a reserved level and an open flag; it has no logic
 * and never changes the mastery itself.
 */
using UnityEngine;


//특정 기술의 캐싱을 위한 클래스
public class LordMasteryUpgrade {

    LordMastery _originalMastery;
	public LordMastery originalMastery {
		get {
			return _originalMastery;
		}
		set {
			_originalMastery = value;
		}
	}

    int _reservedLevel;
    public int reservedLevel {
        get {
            return _reservedLevel;
        }
        set {
            _reservedLevel = value;
        }
    }

    bool _isOpen;
    public bool isOpen {
        get {
            return _isOpen;
        }
        set {
            _isOpen = value;
        }
    }
}
