/// <summary>
/// Stamina left and the stamina maximum, as two integer fields.
/// </summary>
public class StaminaUpdateInfo
{
	public int left_stamina;
	public int max_stamina;
}
