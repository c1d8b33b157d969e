/*
 * Holds one Caption record: a byte videoIndex, float start and end values, and a caption string.
 * Each is read from a CsvHelper row by column position and returned by that same position through
 * GetValueAtIndex.
 */
using UnityEngine;

[System.Serializable]
public class Caption 
{
	public const byte iVideoIndex = 0;
	public const byte iCaptionStart = 1;
	public const byte iCaptionEnd = 2;
	/// <summary>
	/// Column 3 holds the caption text; the constant's name differs from the field's, so searches
	/// on that column use iiCaption.
	/// </summary>
	public const byte iiCaption = 3;
		
	[SerializeField]
	private byte	 	_videoIndex;
	[SerializeField]
	private float	 	_captionStart;
	[SerializeField]
	private float	 	_captionEnd;
	[SerializeField]
	private string	 	_caption;
	
	public byte videoIndex { get{ return _videoIndex; } set{ _videoIndex = value; } }
	public float captionStart { get{ return _captionStart; } set{ _captionStart = value; } }
	public float captionEnd { get{ return _captionEnd; } set{ _captionEnd = value; } }
	public string caption { get{ return _caption; } set{ _caption = value; } }
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		videoIndex = reader.GetField<byte>(iVideoIndex);
		captionStart = reader.GetField<float>(iCaptionStart);
		captionEnd = reader.GetField<float>(iCaptionEnd);
		caption = reader.GetField<string>(iiCaption);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iVideoIndex:	return videoIndex;
			case iCaptionStart:	return captionStart;
			case iCaptionEnd:	return captionEnd;
			case iiCaption:	return caption;
		}
		return null;
	}
		
	/// <summary>
	/// The caption string reference is shared with other; because strings are immutable, a later
	/// change to either record's caption replaces the string rather than altering the shared one.
	/// </summary>
	public void CopyTo(Caption other)
	{
		other.videoIndex = videoIndex;
		other.captionStart = captionStart;
		other.captionEnd = captionEnd;
		other.caption = caption;
	}
}
