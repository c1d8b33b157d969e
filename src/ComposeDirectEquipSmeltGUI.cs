using UnityEngine;

public class ComposeDirectEquipSmeltGUI : MonoBehaviour
{
}
