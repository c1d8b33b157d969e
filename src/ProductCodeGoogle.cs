/*
 * Holds one row mapping an integer price id to a string product id, read from CSV columns 0 and 1;
 * the same numbers give each field back through GetValueAtIndex, and any other index yields null.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class ProductCodeGoogle
{
	public const byte iPriceId = 0;
	public const byte iProductId = 1;
	
	[SerializeField]
	int _priceId;

	[SerializeField]
	string _productId;

	public int priceId
	{
		get { return _priceId; }
		set { _priceId = value; }
	}

	public string productId
	{
		get { return _productId; }
		set { _productId = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		priceId = reader.GetField<int>(iPriceId);
		productId = reader.GetField<string>(iProductId);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iPriceId:
			return priceId;
		case iProductId:
			return productId;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies both fields onto other, which must not be null; afterwards both rows refer to the
	/// same immutable string.
	/// </summary>
	public void CopyTo(ProductCodeGoogle other)
	{
		other.priceId = priceId;
		other.productId = productId;
	}
}
