using UnityEngine;

public class ETCEquipmentEffectTween : MonoBehaviour
{
}
