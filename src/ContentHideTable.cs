/*
 * Holds one CSV row pairing a content name with a byte enable value, filled by ReadData and read
 * back by GetValueAtIndex.
 */
using UnityEngine;
using System;

[Serializable]
public class ContentHideTable {
	public const byte iContentName = 0;							// 컨텐츠 이름
	public const byte iEnable = 1;								// 활성화

    [SerializeField] private string _contentName;
    [SerializeField] private byte _enable;
    // properties
	public string contentName { get { return _contentName; } set { _contentName = value; } }
	public byte enable { get { return _enable; } set { _enable = value; } }

	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) return;
		contentName = reader.GetField<string>(0);
		// enable is read as a byte, so its cell must be a whole number from 0 to 255; any value in
		// that range is stored as given.
		enable = reader.GetField<byte>(1);
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
					case 0:
						return contentName;
					case 1:
						return enable;
		}
			return null;
	}

	public void CopyTo(ContentHideTable other) {
				other.contentName = contentName;
				other.enable = enable;
	}
}
