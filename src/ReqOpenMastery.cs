/// <summary>
/// One entry of a mastery open request: the mastery's table id in hex and how many grades to open.
/// </summary>
public class ReqOpenMastery
{
	public string mastery_code;
	public int grade_cnt;

	public ReqOpenMastery(string masteryCode, int gradeCount)
	{
		mastery_code = masteryCode;
		grade_cnt = gradeCount;
	}
}
