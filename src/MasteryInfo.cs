/// <summary>
/// Record of one mastery: its index, its code and its current grade count.
/// </summary>
public class MasteryInfo
{
	public int mastery_idx;
	public string mastery_code;
	public int now_grade_cnt;
}
