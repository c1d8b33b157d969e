/*
 * Empty subclass of ExpeditionRewardManager that adds no members.
 */
using UnityEngine;
public class ExpeditionRewardManager_CN : ExpeditionRewardManager { }
