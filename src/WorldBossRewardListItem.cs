/*
 * A MonoBehaviour component type declaring no members of its own.
 */
using UnityEngine;

public class WorldBossRewardListItem : MonoBehaviour
{
}
