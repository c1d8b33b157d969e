using UnityEngine;

public class InventoryBaseGUI : MonoBehaviour
{
}
