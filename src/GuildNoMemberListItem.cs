using UnityEngine;

public class GuildNoMemberListItem : MonoBehaviour
{
}
