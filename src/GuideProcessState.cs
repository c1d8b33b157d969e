/// <summary>
/// Guide states that run from None and NoneTarget through the choice and reward popups to End.
/// </summary>
public enum GuideProcessState
{
	None,
	NoneTarget,
	ChoicePopup,
	RewardPopup,
	End
}
