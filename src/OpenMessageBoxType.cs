public enum OpenMessageBoxType : byte
{
	NormalPopupGUI = 0,
	CompletedPopupGUI = 1,
	CountPopupGUI = 2,
	/// <summary>
	/// Callers naming the buttons they want open the plain popup; its buttons come from the
	/// MessageBoxShowType passed with it.
	/// </summary>
	OK = NormalPopupGUI,
	OK_CANCEL = NormalPopupGUI,
	/// <summary>
	/// 255 is kept clear of the popup kinds, which run from 0 to 2.
	/// </summary>
	None = byte.MaxValue
}
