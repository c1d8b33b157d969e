using UnityEngine;

public class LootingIconGUI : MonoBehaviour
{
}
