/*
 * Keeps one shared list of GeneData built from the CreatureGene table and lets callers refresh and
 * find entries by gene ID. Create appends one entry per table row without clearing first, so a
 * rebuild has to call Clear before it. UpdateGene then copies the index and count from a GeneInfo
 * into the matching entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneDataManager
{
    GeneDataManager()
    {
        Clear();
    }

    static readonly GeneDataManager _instance = new GeneDataManager();


    List<GeneData> _geneContainer = new List<GeneData>();
    

    #region property

    public List<GeneData> geneContainer
    {
        get { return _geneContainer; }
    }

    public static GeneDataManager instance
    {
        get { return _instance; }
    }

    #endregion

    #region public basic func

    public void Clear()
    {
        _geneContainer.Clear();
    }

    public void Create()
    {
        foreach (CreatureGene info in CreatureGeneManager.instance.data)
        {
            GeneData gene = new GeneData(info.geneId, info.needGene);
            _geneContainer.Add(gene);
        }
    }
    #endregion

    public GeneData UpdateGene(GeneInfo geneInfo)
    {
        // DataFunc.ConvertHexU32 turns the gene code string into an int so it can be matched
        // against geneID from the table.
        int geneID = DataFunc.ConvertHexU32(geneInfo.gene_code);
        for (int i = 0; i < _geneContainer.Count; i++)
        {
            if (_geneContainer[i].geneID != geneID)
            {
                continue;
            }
            _geneContainer[i].index = geneInfo.gene_idx;
            _geneContainer[i].haveCount = geneInfo.gene_count;

            return _geneContainer[i];
        }
        // Returns null when no entry matches, for example before Create has run.
        return null;
    }
    
    public GeneData GetGeneData(int geneID)
    {
        for(int i =0; i<_geneContainer.Count; ++i)
        {
            if(_geneContainer[i].geneID != geneID)
            {
                continue;
            }

            return _geneContainer[i];
        }

        return null;
    }

}
