using System;

namespace DeviceDriver
{
	/// <summary>
	/// Items of a menu (slot menu_items): the TLO ids of the variables, menus and methods it
	/// shows, in order, each with a qualifier. The items of a read-only menu are not editable,
	/// those of another menu are; SetMenuItemHandling gives one item another qualifier.
	/// </summary>
	public class CAttrMenuItems : CAttr, Types.IAttrValueMenuItems
	{
		private readonly short[] _ashItems;
		private readonly Types.eMenuItemQualifier[] _aenQualifiers;
		private readonly bool _bReadOnly;

		public CAttrMenuItems(short[] ashItemTloIds, bool bReadOnly) : base((short)enumTLO.menu_items)
		{
			_ashItems = ashItemTloIds == null ? new short[0] : (short[])ashItemTloIds.Clone();
			_bReadOnly = bReadOnly;
			_aenQualifiers = new Types.eMenuItemQualifier[_ashItems.Length];
			for (int i = 0; i < _aenQualifiers.Length; i++)
			{
				_aenQualifiers[i] = bReadOnly ? 0 : Types.eMenuItemQualifier.eMiqEditable;
			}
		}

		public CAttrMenuItems(CAttrMenuItems src) : base(src)
		{
			_ashItems = (short[])src._ashItems.Clone();
			_aenQualifiers = (Types.eMenuItemQualifier[])src._aenQualifiers.Clone();
			_bReadOnly = src._bReadOnly;
		}

		public override CAttr Copy()
		{
			return new CAttrMenuItems(this);
		}

		#region Items

		/// <summary>
		/// The TLO ids of the items, in order.
		/// </summary>
		public short[] Items
		{
			get { return (short[])_ashItems.Clone(); }
		}

		public int Count
		{
			get { return _ashItems.Length; }
		}

		public bool ReadOnly
		{
			get { return _bReadOnly; }
		}

		/// <summary>
		/// The qualifier of the item at the index.
		/// </summary>
		public Types.eMenuItemQualifier GetQualifierAt(int iIndex)
		{
			return _aenQualifiers[iIndex];
		}

		/// <summary>
		/// The qualifier of the item with the TLO id; 0 when the menu has no such item.
		/// </summary>
		public Types.eMenuItemQualifier GetQualifier(short shTloId)
		{
			int i = Array.IndexOf(_ashItems, shTloId);
			return i < 0 ? 0 : _aenQualifiers[i];
		}

		public bool IsEditable(short shTloId)
		{
			Types.eMenuItemQualifier q = GetQualifier(shTloId);
			return (q & Types.eMenuItemQualifier.eMiqEditable) != 0 && (q & Types.eMenuItemQualifier.eMiqHidden) == 0;
		}

		public bool IsHidden(short shTloId)
		{
			return (GetQualifier(shTloId) & Types.eMenuItemQualifier.eMiqHidden) != 0;
		}

		/// <summary>
		/// Gives the item with the TLO id (every occurrence) the qualifier, in place of the one
		/// it had. An id that is not an item changes nothing.
		/// </summary>
		public void SetMenuItemHandling(short shTloId, Types.eMenuItemQualifier enQualifier)
		{
			bool bChanged = false;
			for (int i = 0; i < _ashItems.Length; i++)
			{
				if (_ashItems[i] == shTloId && _aenQualifiers[i] != enQualifier)
				{
					_aenQualifiers[i] = enQualifier;
					bChanged = true;
				}
			}
			if (bChanged)
			{
				NotifyObservers();
			}
		}

		#endregion
	}
}
