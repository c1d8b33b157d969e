/// <summary>
/// AllClose is 0; values run to 22 in declaration order.
/// </summary>
public enum TutorialGUIRes : byte
{
	AllClose,
	FadeScreen,
	HoleFadeView,
	MarkCircle,
	ExplainContent,
	ArrowAniSprite,
	MiniDialogue,
	NoTouchMessage,
	ArrowNormal,
	AutoGridBox,
	StrategyBox,
	MonsterListInfoBox,
	FingerMark,
	DestinationMark,
	DirectDestMark,
	TutorialLordResultRewardGUI,
	TutorialSystemMessage,
	TutorialKeepButton,
	TutorialSkipButton,
	GridTutorial,
	directHandGui,
	directHandGui3,
	handPointerSmallGui
}
