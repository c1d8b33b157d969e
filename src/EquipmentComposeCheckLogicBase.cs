/*
 * Base logic for the compose check popup, placing a base, a material and a result icon under the
 * popup's three parents. Each Set method builds the icons on its first call. checkPopupGUI must
 * already be assigned, because CreateIcons reads its iconParents. The material slot holds both an
 * equipment icon and an item icon under the same parent, and DestoryIcons removes whichever exist.
 */
using UnityEngine;

public class EquipmentComposeCheckLogicBase : MonoBehaviour
{
  /// <summary>
  /// Values double as indexes into checkPopupGUI.iconParents: 0 for base, 1 for material, 2 for
  /// result.
  /// </summary>
  protected enum EquipComposeCheckIconType
  {
    BaseEquipment,
    Material,
    ResultEquipment
  }

  protected EquipmentComposeCheckPopupGUI checkPopupGUI;

  protected PortraitIconAsEquip baseEquipIcon = null;
  protected PortraitIconAsEquip materialEquipIcon = null;
  protected PortraitIconAsItem materialItemIcon = null;
  protected PortraitIconAsEquip resultEquipIcon = null;

  void Awake() { }
  void OnEnable() { }
  void OnDisable() { }
  void Start() { }
  void OnDestroy() { }

  #region Method 
  /// <summary>
  /// Virtual so derived logic can add its own display; each base version only makes sure the icons
  /// exist.
  /// </summary>
  public virtual void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID)
  {
    CreateIcons(true);
  }

  public virtual void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData)
  {
    CreateIcons(false);
  }

  public virtual void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData)
  {
    CreateIcons(true);
  }

  void CreateIcons(bool isMaterialItem)
  {
    // baseEquipIcon stands for the whole set: once it exists, no icons are made again.
    if (null != baseEquipIcon)
      return;

    WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    PortraitIconAsEquip equipIconPrefab = prefabs.equipIconPrefab;
    PortraitIconAsItem itemIconPrefab = prefabs.itemIconPrefab;

    // baseIcon
    baseEquipIcon = Instantiate(equipIconPrefab) as PortraitIconAsEquip;
    UtilFunc.SetTransform(baseEquipIcon.gameObject, checkPopupGUI.iconParents[(int)EquipComposeCheckIconType.BaseEquipment].transform, equipIconPrefab.transform);
    baseEquipIcon.transform.localPosition = Vector3.zero;
    baseEquipIcon.gameObject.SetActive(true);

    // materialIcon
    materialEquipIcon = Instantiate(equipIconPrefab) as PortraitIconAsEquip;
    UtilFunc.SetTransform(materialEquipIcon.gameObject, checkPopupGUI.iconParents[(int)EquipComposeCheckIconType.Material].transform, equipIconPrefab.transform);
    materialEquipIcon.transform.localPosition = Vector3.zero;
    materialEquipIcon.gameObject.SetActive(true);

    materialItemIcon = Instantiate(itemIconPrefab) as PortraitIconAsItem;
    UtilFunc.SetTransform(materialItemIcon.gameObject, checkPopupGUI.iconParents[(int)EquipComposeCheckIconType.Material].transform, equipIconPrefab.transform);
    materialItemIcon.transform.localPosition = Vector3.zero;
    materialItemIcon.gameObject.SetActive(true);

    // resultIcon
    resultEquipIcon = Instantiate(equipIconPrefab) as PortraitIconAsEquip;
    UtilFunc.SetTransform(resultEquipIcon.gameObject, checkPopupGUI.iconParents[(int)EquipComposeCheckIconType.ResultEquipment].transform, equipIconPrefab.transform);
    resultEquipIcon.transform.localPosition = Vector3.zero;
    resultEquipIcon.gameObject.SetActive(true);
  }
  #endregion

  #region Assist Method
  /// <summary>
  /// Destroys each icon field that is set.
  /// </summary>
  protected void DestoryIcons()
  {
    if (null != baseEquipIcon)
    {
      UtilFunc.Destroy(baseEquipIcon.gameObject);
    }

    if (null != materialEquipIcon)
    {
      UtilFunc.Destroy(materialEquipIcon.gameObject);
    }

    if (null != materialItemIcon)
    {
      UtilFunc.Destroy(materialItemIcon.gameObject);
    }

    if (null != resultEquipIcon)
    {
      UtilFunc.Destroy(resultEquipIcon.gameObject);
    }
  }
  #endregion
}
