/// <summary>
/// Terms agreement events sent through EventGenerator.
/// </summary>
public enum GameAgreementEvent
{
}
