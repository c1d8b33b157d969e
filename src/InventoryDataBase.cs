/// <summary>
/// An owned inventory entry (creature, monster, equipment, rune, soul gear, costume or item) that
/// portrait icons and rewards hold; two entries are the same when their server instance ids match.
/// </summary>
public interface InventoryDataBase
{
	long instanceId { get; }
}
