/// <summary>
/// The player's count of one gene: the table's gene id and the count it needs, with the server's
/// entry index and the count held, which GeneDataManager.UpdateGene sets.
/// </summary>
public class GeneData
{
	public int geneID;
	public int needCount;
	public long index;
	public int haveCount;

	public GeneData(int geneID, int needCount)
	{
		this.geneID = geneID;
		this.needCount = needCount;
	}
}
