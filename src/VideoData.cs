/*
 * Holds one video table row. ReadData fills it from a CSV record by the column constants,
 * GetValueAtIndex returns a field by the same numbers, and CopyTo duplicates it.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class VideoData
{
    public const byte iVideoIndex = 0;
    public const byte iVideoName = 1;
    public const byte iFadeIn = 2;
    public const byte iFadeOut = 3;

    //--------------------------------------
    [SerializeField]
    private byte _videoIndex;
    [SerializeField]
    private string _videoName;
    [SerializeField]
    private float _fadeIn;
    [SerializeField]
    private float _fadeOut;

    //--------------------------------------
    public byte videoIndex { get { return _videoIndex; } set { _videoIndex = value; } }
    public string videoName { get { return _videoName; } set { _videoName = value; } }
    public float fadeIn { get { return _fadeIn; } set { _fadeIn = value; } }
    public float fadeOut { get { return _fadeOut; } set { _fadeOut = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves every field unchanged.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        // videoIndex is a byte, so the CSV value must fit in 0 to 255 to convert.
        videoIndex = reader.GetField<byte>(iVideoIndex);
        videoName = reader.GetField<string>(iVideoName);
        fadeIn = reader.GetField<float>(iFadeIn);
        fadeOut = reader.GetField<float>(iFadeOut);
    }

    /// <summary>
    /// fadeIn and fadeOut come back as boxed floats. Indexes other than 0 to 3 return null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iVideoIndex: return videoIndex;
            case iVideoName: return videoName;
            case iFadeIn: return fadeIn;
            case iFadeOut: return fadeOut;

            default: return null;
        }
    }

    /// <summary>
    /// Overwrites every field of other, which must be non-null.
    /// </summary>
    public void CopyTo(VideoData other)
    {
        other.videoIndex = videoIndex;
        other.videoName = videoName;
        other.fadeIn = fadeIn;
        other.fadeOut = fadeOut;
    }
}
