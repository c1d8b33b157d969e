/// <summary>
/// Holds one grade with its current count and its maximum count.
/// </summary>
public class AlchemySetEquipmentsCount
{
	public int		grade;
	public int 		current_count;
	public int		max_count;
}
