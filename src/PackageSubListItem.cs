using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sub-product row under a package of the package shop: the product's name, lit when it is the
/// chosen one; a tap hands the product to the package row.
/// </summary>
public class PackageSubListItem : MonoBehaviour
{
	public delegate void SubPackageClickHandler(List<PackageProductData> productDataList);

	/// <summary>
	/// Set by the package row: called with this row's product when tapped.
	/// </summary>
	public SubPackageClickHandler subPackageClickDelegate;

	[SerializeField]
	private SpriteOnOff uiOnOff;

	private PackageProductData productData;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClick;
	}

	public void SetData(PackageProductData data)
	{
		productData = data;
		uiOnOff.SetLabel(data.packageShopData == null ? string.Empty : data.packageShopData.name);
		SetOff();
	}

	public void SetOn()
	{
		uiOnOff.state = ButtonState.On;
	}

	public void SetOff()
	{
		uiOnOff.state = ButtonState.Off;
	}

	private void OnClick(GameObject go)
	{
		if (subPackageClickDelegate != null)
			subPackageClickDelegate(new List<PackageProductData> { productData });
	}
}
