/// <summary>
/// Eight sound directory kinds, BGM at 0 through IntroVoice at 7, numbered in declaration order.
/// </summary>
public enum SoundDirectoryType
{
	BGM,
	TItleBGM,
	UIEffect,
	Skill,
	SFXOfCommon,
	UIEffectDefine,
	Voice,
	IntroVoice
}
