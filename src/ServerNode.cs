/// <summary>
/// Server node names some code uses, as values of the game's server node.
/// </summary>
public static class ServerNode
{
	/// <summary>The in-house test node: none of the live nodes (one past them).</summary>
	public const VALRITOServerNode Test = VALRITOServerNode.MaxNum;
}
