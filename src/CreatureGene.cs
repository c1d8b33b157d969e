/*
 * Holds one row of a gene table from CSV with a geneId and a needGene value, filled by ReadData,
 * read by column number through GetValueAtIndex and copied by CopyTo.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CreatureGene {
	// 유전자 ID | 필요 유전자
	public const byte iGeneId = 0;
	public const byte iNeedGene = 1;

	[SerializeField]
	private int				_geneId;
	[SerializeField]
	private int				_needGene;

	public int geneId { 
		get { return _geneId; } 
		set { _geneId = value; }
	}
	public int needGene { 
		get { return _needGene; } 
		set { _needGene = value; }
	}

	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// geneId goes through DataFunc.ConvertHexU32 on the raw text; needGene uses typed int
		// conversion.
		geneId = DataFunc.ConvertHexU32(reader.GetField(iGeneId));
		needGene = reader.GetField<int>(iNeedGene);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iGeneId : return geneId;
			case iNeedGene : return needGene;
		}

		return null;
	}

	public void CopyTo(CreatureGene other)
	{
		other.geneId = geneId;
		other.needGene = needGene;
	}
}
