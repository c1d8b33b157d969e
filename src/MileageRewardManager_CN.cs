/*
 * Declares MileageRewardManager_CN as a subclass of MileageRewardManager that adds no members.
 */
using UnityEngine;

public class MileageRewardManager_CN : MileageRewardManager
{
}
