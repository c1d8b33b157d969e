/// <summary>
/// A sub story the player has read (cleared), and whether its reward was taken.
/// </summary>
public class ReadSubStoryInfo
{
	public int ss_code;
	public bool is_reward;
}
