using UnityEngine;

public class ParentGuildButton : MonoBehaviour
{
}
