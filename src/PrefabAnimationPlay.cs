/*
 * Drives a character prefab's idle and one-shot clips from UI clicks. Awake collects the usable
 * clips of the Animation component into animations, with index 0 used as the resting clip.
 * PlayAnimation or PlayAppealAnimaion crossfades to a clip, sets isAnimating and records the start
 * time and length; Update waits out that length and returns to clip 0, and a 0.3 s coroutine then
 * clears isAnimating so a new click is accepted. Each clip change is mirrored on a
 * SoulGearPetAnimation child if one is present, and PlayVoiceInLobby plays a sound chosen by the
 * current clip's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrefabAnimationPlay : UIButtonMessage
{
	/// <summary>
	/// Accepted clip states in the order the Animation component enumerates them; index 0 is the
	/// clip that Update and PlayIdleAnimaion return to.
	/// </summary>
	private List<AnimationState> animations = new List<AnimationState>();

	private string[] addAnis = new string[]
	{
		"Idle",
		"Skill0",
		"Appeal",
		"Move"
	};

	/// <summary>
	/// Read in groups of three: a name to look for, a clip name that rejects the clip when
	/// contained, and an optional clip name that accepts it when contained, where an empty third
	/// entry means no accepting rule. The length must stay a multiple of three because
	/// CanAddAnimation reads j + 1 and j + 2.
	/// </summary>
	private string[] exceptionAnimation = new string[]
	{
		"Lee",
		"Lee_Skill0",
		"Lee_Skill1",
		"Electra",
		"Electra_Skill0",
		"Electra_Skill2",
		"Lord",
		"Lord_Skill0",
		string.Empty,
		"Lord",
		"Lord_Non_Skill0",
		string.Empty,
		"LordF",
		"LordF_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_04_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_05_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_51_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_52_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_53_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_54_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_55_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_80_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_90_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_95_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_100_Skill0",
		string.Empty,
		"Lord_Cos",
		"Lord_Cos_101_Skill0",
		string.Empty
	};

	/// <summary>
	/// Appeal clips whose names contain one of these return to clip 0 with Play instead of
	/// CrossFade.
	/// </summary>
	private string[] exceptionBlending = new string[]
	{
		"Mars"
	};

	public bool isAnimating;

	private bool isCallCoroutine;

	private float completeTime;

	private float startTime;

	private float addCompleteTime = 1.5f;

	private new Animation animation;

	/// <summary>
	/// Index into animations of the clip now playing; -1 until the first clip is started.
	/// </summary>
	private int curAnimationIndex = -1;

	private string curAnimationName = string.Empty;

	private void Awake()
	{
		this.animation = base.transform.GetComponent<Animation>();
		if (this.animation == null)
		{
			return;
		}
		AnimationState animationState = null;
		string clipName = string.Empty;
		foreach (AnimationState clipState in this.animation)
		{
			animationState = clipState;
			clipName = clipState.name;
			if (this.CanAddAnimation(clipName))
			{
				// Idle and Move clips loop; every other accepted clip uses PingPong, so Update's
				// timer, not the clip, ends it.
				if (clipState.name.Contains(AnimationType.Idle.ToString()) || clipState.name.Contains(AnimationType.Move.ToString()))
				{
					animationState.wrapMode = WrapMode.Loop;
				}
				else
				{
					animationState.wrapMode = WrapMode.PingPong;
				}
				this.animations.Add(animationState);
			}
		}
	}

	/// <summary>
	/// Starts true when the name contains any entry of addAnis; then each exception triple whose
	/// key is found can turn it false or true, with later triples overriding earlier ones. Example:
	/// "Lee_Skill1" contains none of addAnis but matches the Lee triple's third entry and is
	/// accepted; "Lord_Skill0" contains "Skill0" but is rejected by the Lord triple's second entry.
	/// </summary>
	private bool CanAddAnimation(string animationName)
	{
		bool result = false;
		string[] addNames = this.addAnis;
		for (int i = 0; i < addNames.Length; i++)
		{
			string addName = addNames[i];
			if (animationName.Contains(addName))
			{
				result = true;
			}
		}
		// Steps by three, one exception triple per pass.
		for (int j = 0; j < this.exceptionAnimation.Length; j += 3)
		{
			if (animationName.Contains(this.exceptionAnimation[j]))
			{
				if (animationName.Contains(this.exceptionAnimation[j + 1]))
				{
					result = false;
				}
				else if (!string.IsNullOrEmpty(this.exceptionAnimation[j + 2]) && animationName.Contains(this.exceptionAnimation[j + 2]))
				{
					result = true;
				}
			}
		}
		return result;
	}

	private void OnDestroy()
	{
		if (this.animations != null)
		{
			this.animations.Clear();
		}
	}

	private void Update()
	{
		if (!this.isAnimating)
		{
			return;
		}
		// completeTime is the clip length, plus addCompleteTime for Move clips, counted from
		// startTime.
		if (Time.time - this.startTime > this.completeTime)
		{
			// The return to clip 0 has already happened and the 0.3 s coroutine is pending; this
			// keeps a second return and coroutine from starting on each later frame.
			if (this.isCallCoroutine)
			{
				return;
			}
			this.startTime = 0f;
			this.curAnimationName = string.Empty;
			if (this.animations[this.curAnimationIndex].name.Contains(AnimationType.Appeal.ToString()))
			{
				bool playedWithoutBlend = false;
				for (int i = 0; i < this.exceptionBlending.Length; i++)
				{
					if (this.animations[this.curAnimationIndex].name.Contains(this.exceptionBlending[i]))
					{
						this.animation.Play(this.animations[0].name);
						playedWithoutBlend = true;
						break;
					}
				}
				if (!playedWithoutBlend)
				{
					this.animation.CrossFade(this.animations[0].name);
				}
			}
			else
			{
				this.animation.CrossFade(this.animations[0].name);
			}
			this.curAnimationIndex = 0;
			this.isCallCoroutine = true;
			// isAnimating stays true until CanToChangeAnimation clears it, so clicks during the
			// 0.3 s window are still ignored by PlayAnimation.
			base.StartCoroutine("CanToChangeAnimation");
			SoulGearPetAnimation componentInChildren = base.GetComponentInChildren<SoulGearPetAnimation>();
			if (componentInChildren != null)
			{
				componentInChildren.PlayAnimation(AnimationType.Idle, WrapMode.Loop, false);
			}
		}
	}

	private void OnDisable()
	{
		// Resets both flags so the next enable starts unlocked even if CanToChangeAnimation never
		// finished.
		this.isAnimating = false;
		this.isCallCoroutine = false;
	}

	private IEnumerator CanToChangeAnimation()
	{
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
		this.isCallCoroutine = false;
		yield break;
	}

	public void OnAnimaion(GameObject go)
	{
		this.PlayAnimation();
	}

	public void PlayIdleAnimaion()
	{
		this.animation.CrossFade(this.animations[0].name);
	}

	/// <summary>
	/// Uses the first clip whose name contains "Appeal"; appealIndex stays -1 when none matches,
	/// and Global.IsValidValue decides whether to go on. Unlike PlayAnimation it does not check
	/// isAnimating, so it can interrupt a running clip.
	/// </summary>
	public void PlayAppealAnimaion()
	{
		int appealIndex = -1;
		int clipIndex = 0;
		foreach (AnimationState current in this.animations)
		{
			if (current.name.Contains("Appeal"))
			{
				appealIndex = clipIndex;
				break;
			}
			clipIndex++;
		}
		if (!Global.IsValidValue(appealIndex))
		{
			return;
		}
		this.isAnimating = true;
		this.curAnimationIndex = appealIndex;
		if (Global.IsValidValue(appealIndex))
		{
			this.animation.CrossFade(this.animations[appealIndex].name);
		}
		this.startTime = Time.time;
		// This uses the found index of the Appeal clip.
		this.completeTime = this.animations[appealIndex].length;
		this.curAnimationName = this.animations[appealIndex].name;
		this.PlayPetAnimation(this.curAnimationIndex);
	}

	public void PlayAnimation()
	{
		if (this.isAnimating)
		{
			return;
		}
		// At least two clips are needed, because clip 0 is kept as the resting clip.
		if (this.animations.Count <= 1)
		{
			return;
		}
		this.isAnimating = true;
		int randomIndex = UtilFunc.RandomRange(1, this.animations.Count - 1);
		this.curAnimationIndex = randomIndex;
		this.curAnimationName = this.animations[randomIndex].name;
		this.animation.CrossFade(this.curAnimationName);
		this.startTime = Time.time;
		// Move clips get addCompleteTime more before Update returns to clip 0; a 2 s Move clip
		// ends after 3.5 s.
		if (this.curAnimationName.Contains(AnimationType.Move.ToString()))
		{
			this.completeTime = this.animations[randomIndex].length + this.addCompleteTime;
		}
		else
		{
			this.completeTime = this.animations[randomIndex].length;
		}
		this.PlayPetAnimation(randomIndex);
	}

	private void PlayPetAnimation(int index)
	{
		AnimationType animationType = AnimationType.None;
		// Matches the lowercased clip name against the lowercased names of AnimationType values 0
		// to 16; the last match wins, so a later type whose name also appears in the clip name
		// overrides an earlier one. The pet receives the chosen clip's wrap mode.
		string clipName = this.curAnimationName.ToLower();
		for (int i = 0; i < 17; i++)
		{
			string typeName = ((AnimationType)((byte)i)).ToString().ToLower();
			if (clipName.Contains(typeName))
			{
				animationType = (AnimationType)((byte)i);
			}
		}
		SoulGearPetAnimation componentInChildren = base.GetComponentInChildren<SoulGearPetAnimation>();
		if (componentInChildren != null)
		{
			componentInChildren.PlayAnimation(animationType, this.animations[index].wrapMode, true);
		}
	}

	/// <summary>
	/// Plays a sound for the current clip's type: a random creature voice for Appeal (only with a
	/// valid numberingInfo), a UI sound for Move, and otherwise a cast voice from the
	/// ResourceTemplate's VFX info. Returns false when there is no current clip name, no matching
	/// type, no ResourceTemplate, or no voice or VFX data to use.
	/// </summary>
	public bool PlayVoiceInLobby(int numberingInfo)
	{
		if (Global.IsInvalidValue(this.curAnimationName))
		{
			return false;
		}
		AnimationType animationType = this.GetAnimationType(this.curAnimationName);
		ResourceTemplate component = base.gameObject.GetComponent<ResourceTemplate>();
		if (animationType == AnimationType.None || null == component)
		{
			return false;
		}
		switch (animationType)
		{
		case AnimationType.Appeal:
		{
			if (Global.IsInvalidValue(numberingInfo))
			{
				return false;
			}
			string randomVoiceAtCreature = SpeakManager.GetRandomVoiceAtCreature(numberingInfo);
			if (Global.IsInvalidValue(randomVoiceAtCreature))
			{
				return false;
			}
			SoundManager.instance.PlayVoice(randomVoiceAtCreature);
			break;
		}
		case AnimationType.Move:
			SoundManager.PlaySFX(UISoundType.TileTarget, GUIManager.anchorGameObject);
			break;
		default:
		{
			VfxInfo vfxInfoWithAnimation = component.GetVfxInfoWithAnimation(animationType);
			if (vfxInfoWithAnimation == null)
			{
				return false;
			}
			if (vfxInfoWithAnimation.castVoices == null)
			{
				return false;
			}
			int voiceIndex = 0;
			// The loop breaks after one pass, so only castVoices[0] is played, and nothing is
			// played for an empty array while true is still returned.
			while (voiceIndex < vfxInfoWithAnimation.castVoices.Length)
			{
				SoundManager.instance.PlaySkillVoice(vfxInfoWithAnimation.castVoices[voiceIndex], base.gameObject);
				break;
			}
			break;
		}
		}
		return true;
	}

	/// <summary>
	/// Returns the first AnimationType, in Enum.GetValues order, whose name is contained in the
	/// clip name, whereas PlayPetAnimation keeps the last match; None when nothing matches.
	/// </summary>
	private AnimationType GetAnimationType(string animationName)
	{
		AnimationType[] types = (AnimationType[])Enum.GetValues(typeof(AnimationType));
		for (int i = 0; i < types.Length; i++)
		{
			AnimationType animationType = types[i];
			if (animationName.Contains(animationType.ToString()))
			{
				return animationType;
			}
		}
		return AnimationType.None;
	}
}
