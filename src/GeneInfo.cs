/// <summary>
/// A gene record holding its code, its index and its count as public fields.
/// </summary>
public class GeneInfo
{
	public string gene_code;
	public long gene_idx;
	public int gene_count;
}
