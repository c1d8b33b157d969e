/*
 * Holds one row of a side-menu table: nine serializable fields, filled from a CSV record by
 * ReadData, read back by column number through GetValueAtIndex, and copied field by field with
 * CopyTo. The byte constants are the column positions shared by ReadData and GetValueAtIndex, so
 * both must change together if a column is added or moved. SideMenuControlManager keeps an array
 * of these rows and searches it by menuId or by comparing GetValueAtIndex results as strings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SideMenuControl
{
  /// <summary>
  /// Zero-based CSV column positions; they double as the switch labels in GetValueAtIndex, so each
  /// must stay unique.
  /// </summary>
  public const byte iMenuId = 0;
  public const byte iMenuNum = 1;
  public const byte iSubMenuNum = 2;
  public const byte iIcon = 3;
  public const byte iPlace = 4;
  public const byte iParam = 5;
  public const byte iMenuOrder = 6;
  public const byte iSubMenuOrder = 7;
  public const byte iMenuTitle = 8;

  [UnityEngine.SerializeField]
  private int _menuId;

  [UnityEngine.SerializeField]
  private int _menuNum;

  [UnityEngine.SerializeField]
  private int _subMenuNum;

  [UnityEngine.SerializeField]
  private string _icon;

  [UnityEngine.SerializeField]
  private int _place;

  [UnityEngine.SerializeField]
  private string _param;

  [UnityEngine.SerializeField]
  private int _menuOrder;

  [UnityEngine.SerializeField]
  private int _subMenuOrder;

  [UnityEngine.SerializeField]
  private string _menuTitle;
  #region Property

  public int menuId
  {
    get
    {
      return _menuId;
    }
    set
    {
      _menuId = value;
    }
  }

  public int menuNum
  {
    get
    {
      return _menuNum;
    }
    set
    {
      _menuNum = value;
    }
  }

  public int subMenuNum
  {
    get
    {
      return _subMenuNum;
    }
    set
    {
      _subMenuNum = value;
    }
  }

  public string icon
  {
    get
    {
      return _icon;
    }
    set
    {
      _icon = value;
    }
  }

  public int place
  {
    get
    {
      return _place;
    }
    set
    {
      _place = value;
    }
  }

  public string param
  {
    get
    {
      return _param;
    }
    set
    {
      _param = value;
    }
  }

  public int menuOrder
  {
    get
    {
      return _menuOrder;
    }
    set
    {
      _menuOrder = value;
    }
  }

  public int subMenuOrder
  {
    get
    {
      return _subMenuOrder;
    }
    set
    {
      _subMenuOrder = value;
    }
  }

  public string menuTitle
  {
    get
    {
      return _menuTitle;
    }
    set
    {
      _menuTitle = value;
    }
  }
  #endregion

  /// <summary>
  /// Read a data from CSV reader
  /// </summary>
  /// <param name="reader"></param>
  public void ReadData(CsvHelper.CsvReader reader)
  {
    // if there's no valid reader, no more reading activity
    if (reader == null || reader.IsRecordEmpty())
      return;

    // Each column is read by its fixed position, so the CSV must list the columns in the order of
    // the constants above; an empty record leaves every field unchanged.
    menuId = reader.GetField<System.Int32>(iMenuId);
    menuNum = reader.GetField<System.Int32>(iMenuNum);
    subMenuNum = reader.GetField<System.Int32>(iSubMenuNum);
    icon = reader.GetField<System.String>(iIcon);
    // Unlike the other integer columns, place is read as raw text and converted by
    // DataFunc.ConvertHexU32 instead of GetField<Int32>.
    place = DataFunc.ConvertHexU32(reader.GetField(iPlace));
    param = reader.GetField<System.String>(iParam);
    menuOrder = reader.GetField<System.Int32>(iMenuOrder);
    subMenuOrder = reader.GetField<System.Int32>(iSubMenuOrder);
    menuTitle = reader.GetField<System.String>(iMenuTitle);
  }

  /// <summary>
  /// Get the field value of the given field index (starts from 0)
  /// </summary>
  /// <param name="index"></param>
  /// <returns></returns>
  public object GetValueAtIndex(int index)
  {
    // Integer fields come back boxed as int and text fields as string; any index outside 0 to 8
    // gives null.
    switch (index)
    {
      // menuId
      case iMenuId:
        return menuId;

      // menuNum
      case iMenuNum:
        return menuNum;

      // subMenuNum
      case iSubMenuNum:
        return subMenuNum;

      // icon
      case iIcon:
        return icon;

      // place
      case iPlace:
        return place;

      // param
      case iParam:
        return param;

      // menuOrder
      case iMenuOrder:
        return menuOrder;

      // subMenuOrder
      case iSubMenuOrder:
        return subMenuOrder;

      // menuTitle
      case iMenuTitle:
        return menuTitle;

      default:
        return null;
    }
  }

  /// <summary>
  /// Copy values to the given table
  /// </summary>
  /// <param name="other"></param>
  public void CopyTo(SideMenuControl other)
  {
    // Assumes other is not null; every property is overwritten, and the strings are shared by
    // reference, which is harmless because strings are immutable.
    other.menuId = menuId;
    other.menuNum = menuNum;
    other.subMenuNum = subMenuNum;
    other.icon = icon;
    other.place = place;
    other.param = param;
    other.menuOrder = menuOrder;
    other.subMenuOrder = subMenuOrder;
    other.menuTitle = menuTitle;
  }
}
