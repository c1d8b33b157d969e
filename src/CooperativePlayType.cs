public enum CooperativePlayType
{
	Offense
}
