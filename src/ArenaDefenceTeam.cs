/// <summary>
/// The opponent's arena guard team as the match start sends it: the opponent lord and the guard
/// creatures with their gear, in the form of a matched lord.
/// </summary>
public class ArenaDefenceTeam : MatchingLordInfo
{
}
