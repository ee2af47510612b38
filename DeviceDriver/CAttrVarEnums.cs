using System;

namespace DeviceDriver
{
	/// <summary>
	/// Enumeration of a variable (slot varEnums): its items, each a variable whose value is the
	/// item's code and whose label is the item's text. The items are kept by TLO id and read
	/// through the dataset; one attribute may serve several variables.
	/// </summary>
	public class CAttrVarEnums : CAttr
	{
		private readonly short[] _ashItemIds;

		/// <summary>
		/// Null items are left out.
		/// </summary>
		public CAttrVarEnums(CTLO[] items) : base((short)Types.eAttributeTypeId.varEnums)
		{
			int iCount = 0;
			_ashItemIds = new short[items == null ? 0 : items.Length];
			if (items != null)
			{
				foreach (CTLO tlo in items)
				{
					if (tlo != null)
					{
						_ashItemIds[iCount++] = tlo.TloId;
					}
				}
			}
			Array.Resize(ref _ashItemIds, iCount);
		}

		public CAttrVarEnums(CAttrVarEnums src) : base(src)
		{
			_ashItemIds = src._ashItemIds;
		}

		public override CAttr Copy()
		{
			return new CAttrVarEnums(this);
		}

		#region Items

		public int Count
		{
			get { return _ashItemIds.Length; }
		}

		/// <summary>
		/// The TLO ids of the items, in order.
		/// </summary>
		public short[] ItemIds
		{
			get { return (short[])_ashItemIds.Clone(); }
		}

		/// <summary>
		/// The code of the item at the index; long.MinValue when it can't be read.
		/// </summary>
		public long GetItemCode(int iIndex)
		{
			CAttrVarValue value = DataSet == null ? null : DataSet.GetAttrVarValue(_ashItemIds[iIndex]);
			return value == null ? long.MinValue : CAttrCondition.ValueAsLong(value);
		}

		/// <summary>
		/// The text of the item at the index in the dataset's language.
		/// </summary>
		public string GetItemLabel(int iIndex)
		{
			CTLO tlo = DataSet == null ? null : DataSet.GetTlo(_ashItemIds[iIndex]);
			CAttrText label = tlo == null ? null : tlo.GetAttr((short)Types.eAttributeTypeId.varLabel) as CAttrText;
			return label == null ? string.Empty : label.GetValue();
		}

		/// <summary>
		/// The index of the first item with the code, -1 when there is none.
		/// </summary>
		public int IndexOfCode(long lCode)
		{
			for (int i = 0; i < _ashItemIds.Length; i++)
			{
				if (GetItemCode(i) == lCode)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The text of the item with the code, null when no item has it.
		/// </summary>
		public string GetLabel(long lCode)
		{
			int i = IndexOfCode(lCode);
			return i < 0 ? null : GetItemLabel(i);
		}

		public bool IsValidCode(long lCode)
		{
			return IndexOfCode(lCode) >= 0;
		}

		#endregion
	}
}
