/*
 * A label whose text is looked up in the string table by an integer key. OnStart fills in the text
 * when _doEnable is set.
 */
using UnityEngine;

public class UILabelCustom : UILabel
{
	protected override void OnStart()
	{
		base.OnStart();
		if (this._doEnable)
		{
			this.UpdateTextFromStrID();
		}
	}

	public int keyCode
	{
		get
		{
			return this._keyCode;
		}
		set
		{
			// Changing the key refreshes the text straight away unless useAppendFormat is set. In
			// that case the caller has to call UpdateTextFromStrIDAppendFormat with the format
			// arguments.
			this._keyCode = value;
			this.UpdateText();
		}
	}

	public void UpdateText()
	{
		if (!this.useAppendFormat)
		{
			this.UpdateTextFromStrID();
		}
	}

	public bool useAppendFormat
	{
		get
		{
			return this._useAppendFormat;
		}
		set
		{
			this._useAppendFormat = value;
		}
	}

	public void UpdateTextFromStrID()
	{
		// Neither update method changes the text unless _isUseKeyCode is set.
		if (!this._isUseKeyCode)
		{
			return;
		}
		this.text = this.GetKeyCodeString();
	}

	public void UpdateTextFromStrIDAppendFormat(params object[] arg)
	{
		if (!this._isUseKeyCode)
		{
			return;
		}
		this.text = string.Format(this.GetKeyCodeString(), arg);
	}

	public string GetKeyCodeString()
	{
		return StringTableManager.GetStringAtValue(this._keyCode);
	}

	[SerializeField]
	private bool _isUseKeyCode;

	[SerializeField]
	private int _keyCode;

	[SerializeField]
	private bool _useAppendFormat;

	[SerializeField]
	private bool _doEnable = true;
}
