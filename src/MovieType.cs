/// <summary>
/// Values run 0 to 10 in declared order, with None as 0.
/// </summary>
public enum MovieType
{
	None,
	IntroFirstPhase,
	IntroSecondPhase,
	PreEpilogue,
	Epilogue,
	Credit,
	GuildSenarioMovie,
	PreBridgeScenario,
	BridgeScenarioMovie_01,
	BridgeScenarioMovie_02,
	BridgeScenarioMovie_03
}
