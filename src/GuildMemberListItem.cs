using UnityEngine;

public class GuildMemberListItem : MonoBehaviour
{
}
