using UnityEngine;

public class EffectStringBossDirectingGUI : MonoBehaviour
{
}
