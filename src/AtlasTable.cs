/*
 * Holds one row of the atlas table, an int index paired with an atlas string, loaded from CSV and
 * read back by column number.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class AtlasTable
{
   #region Member Variables
   public const byte iIndex		= 0;
   public const byte iAtlas		= 1;
   

   [SerializeField]
   private int _index;

   [SerializeField]
   private string _atlas;

   #endregion

   #region Properties

   public int index
   {
	get
	{
		return _index;
	}
	set
	{
		_index = value;
	}
   }

   public string atlas
   {
	get
	{
		return _atlas;
	}
	set
	{
		_atlas = value;
	}
   }

   #endregion

   #region Public Methods
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) return;
		index = reader.GetField<int>(0);
		atlas = reader.GetField<string>(1);
	}
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			// The parameter named index hides the property, so this.index is needed to return the
			// stored value rather than the argument.
			return this.index; 
		case 1:
			return atlas; 
		}
		return null;
	}
	public void CopyTo(AtlasTable other)
	{
		other.index = index;
		other.atlas = atlas;
	}
   #endregion
}
