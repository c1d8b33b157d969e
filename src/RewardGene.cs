/*
 * Pairs a GeneData with a reward count; FirstClearReward keeps one instance of it.
 */
using UnityEngine;

public class RewardGene
{
    GeneData _geneData;
    public GeneData geneData { get { return _geneData; } set { _geneData = value; } }
    int _rewardCount;
    public int rewardCount { get { return _rewardCount; } set { _rewardCount = value; } }
}
