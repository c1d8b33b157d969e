/*
 * A MonoBehaviour type with no members of its own.
 */
using UnityEngine;

public class GuildRaidRewardListItem : MonoBehaviour
{
}
