/*
 * Describes the effects for one skill: a creature and skill key, a cast prefab, a cast sound, cast
 * voices with their frames, and an array of VfxFrameInfo steps. ResourceTemplate finds entries by
 * skillId, or by a skillNo derived from the animation type, taking the first match.
 */
using System;
using UnityEngine;

[Serializable]
public class VfxInfo
{
	public const int MaxVfxFrameNum = 20;
	public const int MaxCastVoiceNum = 4;
	/// <summary>
	/// ResourceTemplate maps event animations to this base plus their offset from Event1, so Event1
	/// looks up skillNo 100.
	/// </summary>
	public const byte BaseSkillNoOfEventAnimation = 100;
	/// <summary>
	/// Frenzy looks up skillNo 10. Skill animations look up their offset from Skill1, starting at
	/// 0, below both bases.
	/// </summary>
	public const byte BaseSkillNoOfPassiveCastAnimation = 10;

	[SerializeField]
	private int _creatureId;
	[SerializeField]
	private string _creaturePrefebName;
	/// <summary>
	/// Must be unique within a template's vfxs for animation lookup, since only the first match is
	/// returned.
	/// </summary>
	[SerializeField]
	private byte _skillNo;
	[SerializeField]
	private int _skillId;
	[SerializeField]
	private string _castPrefeb;
	[SerializeField]
	private string _castSound;
	[SerializeField]
	private string[] _castVoices;
	/// <summary>
	/// Stored separately from castVoices, with nothing here keeping the two arrays the same length.
	/// </summary>
	[SerializeField]
	private float[] _castVoiceFrames;
	[SerializeField]
	private bool _playHit1AtLastFrame;
	[SerializeField]
	private float _extraAniTime;
	[SerializeField]
	private VfxFrameInfo[] _vfxFrames;

	public int creatureId
	{
		get { return _creatureId; }
		set { _creatureId = value; }
	}

	public string creaturePrefebName
	{
		get { return _creaturePrefebName; }
		set { _creaturePrefebName = value; }
	}

	public byte skillNo
	{
		get { return _skillNo; }
		set { _skillNo = value; }
	}

	public int skillId
	{
		get { return _skillId; }
		set { _skillId = value; }
	}

	public string castPrefebName
	{
		get { return _castPrefeb; }
		set { _castPrefeb = value; }
	}

	public string castSound
	{
		get { return _castSound; }
		set { _castSound = value; }
	}

	public string[] castVoices
	{
		get { return _castVoices; }
		set { _castVoices = value; }
	}

	public float[] castVoiceFrames
	{
		get { return _castVoiceFrames; }
		set { _castVoiceFrames = value; }
	}

	public bool playHit1AtLastFrame
	{
		get { return _playHit1AtLastFrame; }
		set { _playHit1AtLastFrame = value; }
	}

	public float extraAniTime
	{
		get { return _extraAniTime; }
		set { _extraAniTime = value; }
	}

	public VfxFrameInfo[] vfxFrames
	{
		get { return _vfxFrames; }
		set { _vfxFrames = value; }
	}
}
