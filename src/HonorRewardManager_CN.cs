/*
 * Subclass of HonorRewardManager that declares no members of its own.
 */
using UnityEngine;

public class HonorRewardManager_CN : HonorRewardManager
{
}
