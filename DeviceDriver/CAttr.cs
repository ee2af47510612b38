using System;
using System.Collections;

namespace DeviceDriver
{
	/// <summary>
	/// Base class of every TLO attribute (variable, menu and method attributes).
	/// An attribute lives in one slot of its TLO (its attribute type id) and in one dataset
	/// (online or offline); its attribute id is TLO id * 100 + attribute type id.
	/// Observers registered on the attribute are told whenever its value changes.
	/// </summary>
	public abstract class CAttr : Types.IAttributeValueBase
	{
		private short _shTloId = 0;
		private readonly short _shAttributeTypeId;
		private Types.eOnOfflineIdx _enOnOffline = Types.eOnOfflineIdx.Offline;
		private CAttr _CopiedRef = null;
		private bool _bDirty = false;
		private CDataSetBase _dataSet = null;
		private readonly ArrayList _alObservers = new ArrayList();

		protected CAttr(short shAttributeTypeId)
		{
			_shAttributeTypeId = shAttributeTypeId;
		}

		/// <summary>
		/// Copy constructor. The source remembers its copy until ClearCopiedRef, so an attribute
		/// shared by several TLOs stays shared in the copied dataset. Observers are not copied.
		/// </summary>
		protected CAttr(CAttr src)
		{
			_shAttributeTypeId = src._shAttributeTypeId;
			_shTloId = src._shTloId;
			_enOnOffline = src._enOnOffline;
			src._CopiedRef = this;
		}

		public abstract CAttr Copy();

		public CAttr GetCopiedRef()
		{
			return _CopiedRef;
		}

		public void ClearCopiedRef()
		{
			_CopiedRef = null;
		}

		#region Identity

		public short AttributeTypeId
		{
			get { return _shAttributeTypeId; }
		}

		public short TloId
		{
			get { return _shTloId; }
		}

		public void SetTloId(short shTloId)
		{
			_shTloId = shTloId;
		}

		public int AttrId
		{
			get { return CDataBase.TLOAttrTypeId2AttrId(_shTloId, _shAttributeTypeId); }
		}

		public Types.eOnOfflineIdx OnOffline
		{
			get { return _enOnOffline; }
			set { _enOnOffline = value; }
		}

		/// <summary>
		/// The dataset the attribute belongs to; null for a free attribute, e.g. the value a
		/// method passes with a command of its own.
		/// </summary>
		public CDataSetBase DataSet
		{
			get { return _dataSet; }
			set { _dataSet = value; }
		}

		#endregion

		#region Flags

		public virtual Types.tAttributeFlags AttrFlags
		{
			get { return 0; }
		}

		public virtual Types.tParamFlags ParamFlags
		{
			get { return 0; }
		}

		/// <summary>
		/// Returns the attribute itself as the observed value, with its current flags.
		/// </summary>
		public Types.IAttributeValueBase GetFlags(out Types.tAttributeFlags enAttrflags, out Types.tParamFlags enParamflags)
		{
			enAttrflags = AttrFlags;
			enParamflags = ParamFlags;
			return this;
		}

		#endregion

		#region Recalculation

		public void MarkDirty()
		{
			_bDirty = true;
		}

		/// <summary>
		/// Recalculates a dirty attribute; when its value changed by that, the observers are told.
		/// </summary>
		public void Recalc()
		{
			if (_bDirty)
			{
				_bDirty = false;
				if (Handle_Recalc())
				{
					NotifyObservers();
				}
			}
		}

		/// <summary>
		/// Derived attributes whose value depends on other variables compute it here and return
		/// true when it changed.
		/// </summary>
		protected virtual bool Handle_Recalc()
		{
			return false;
		}

		/// <summary>
		/// True when the attribute's value is computed from the variable with this TLO id.
		/// </summary>
		public virtual bool DependsOn(short shTloId)
		{
			return false;
		}

		#endregion

		#region Observers

		public void AddObserver(Types.tObserverCallBack observer)
		{
			if (observer != null)
			{
				lock (_alObservers)
				{
					_alObservers.Add(observer);
				}
			}
		}

		public void RemoveObserver(Types.tObserverCallBack observer)
		{
			lock (_alObservers)
			{
				_alObservers.Remove(observer);
			}
		}

		public bool HasObservers
		{
			get { lock (_alObservers) { return _alObservers.Count > 0; } }
		}

		/// <summary>
		/// Tells one observer the current value and flags.
		/// </summary>
		public void Notify(Types.tObserverCallBack observer)
		{
			if (observer != null)
			{
				Types.tAttributeFlags enAttrflags;
				Types.tParamFlags enParamflags;
				Types.IAttributeValueBase value = GetFlags(out enAttrflags, out enParamflags);
				observer(value, enAttrflags, enParamflags, AttrId, _enOnOffline);
			}
		}

		/// <summary>
		/// Tells every observer the current value and flags.
		/// </summary>
		public void NotifyObservers()
		{
			object[] observers;
			lock (_alObservers)
			{
				observers = _alObservers.ToArray();
			}
			foreach (Types.tObserverCallBack observer in observers)
			{
				Notify(observer);
			}
		}

		#endregion
	}
}
