using System;
using System.Collections;

namespace DeviceDriver
{
	/// <summary>
	/// The TLO table of one dataset (online or offline): variables, menus and methods by TLO id
	/// and by name, the HART commands that carry the variables, and the labels in the current
	/// language. The device's own dataset (CDataSet) fills the offline set in
	/// Handle_CreateDefaultOfflineDataSet; the online set is a copy of it.
	/// TLO id 0 is not used, so that 0 can mean "not found".
	/// </summary>
	public abstract class CDataSetBase
	{
		#region Members
		private ArrayList _alTlos = new ArrayList();
		private Hashtable _htTloIds = new Hashtable();
		private ArrayList _alCmds = new ArrayList();
		private CLabel _label = null;
		private string _sLangId = "en";
		private CDataBase _db = null;
		private CDataSetBase _partner = null;
		private Types.eOnOfflineIdx _enOnOffline = Types.eOnOfflineIdx.Offline;
		private int _iRecalcDepth = 0;
		#endregion

		protected CDataSetBase()
		{
			_label = new CLabel();
			CLabelCommon.AddLabels(_label);
			_alTlos.Add(null);
		}

		#region Creation

		public void CreateDefaultOfflineDataSet(CDataBase db)
		{
			_db = db;
			_enOnOffline = Types.eOnOfflineIdx.Offline;
			Handle_CreateDefaultOfflineDataSet();
		}

		protected abstract void Handle_CreateDefaultOfflineDataSet();

		/// <summary>
		/// Makes this dataset the online copy of the offline one: every TLO is copied (attributes
		/// shared by several TLOs stay shared), the commands and labels are the same, and the two
		/// datasets know each other as partners.
		/// </summary>
		public void CreateOnlineDataSetFromOffline(CDataSetBase dsOffline, CDataBase db)
		{
			_db = db;
			_enOnOffline = Types.eOnOfflineIdx.Online;
			_label = dsOffline._label;
			_sLangId = dsOffline._sLangId;
			_alCmds = dsOffline._alCmds;
			_htTloIds = dsOffline._htTloIds;
			_alTlos = new ArrayList();
			foreach (CTLO tlo in dsOffline._alTlos)
			{
				CTLO copy = tlo == null ? null : (tlo.GetCopiedRef() ?? tlo.Copy());
				if (copy != null)
				{
					copy.SetOnOffline(Types.eOnOfflineIdx.Online);
					AttachAttributes(copy);
				}
				_alTlos.Add(copy);
			}
			foreach (CTLO tlo in dsOffline._alTlos)
			{
				if (tlo != null)
				{
					tlo.ClearCopiedRef();
				}
			}
			_partner = dsOffline;
			dsOffline._partner = this;
		}

		#endregion

		#region Properties

		public CDataBase Db
		{
			get { return _db; }
		}

		/// <summary>
		/// The other dataset of the same device (online for offline and back).
		/// </summary>
		public CDataSetBase Partner
		{
			get { return _partner; }
		}

		public Types.eOnOfflineIdx OnOffline
		{
			get { return _enOnOffline; }
		}

		public string LanguageId
		{
			get { return _sLangId; }
		}

		/// <summary>
		/// Number of TLO ids, including the unused id 0.
		/// </summary>
		public int Count
		{
			get { return _alTlos.Count; }
		}

		#endregion

		#region Adding TLOs

		private short AddTlo(enumTLO eTlo, CTLO tlo)
		{
			short shTloId = Convert.ToInt16(_alTlos.Count);
			_alTlos.Add(tlo);
			tlo.SetId(shTloId);
			tlo.SetOnOffline(_enOnOffline);
			AttachAttributes(tlo);
			_htTloIds[tlo.Name] = shTloId;
			return shTloId;
		}

		private void AttachAttributes(CTLO tlo)
		{
			for (short i = 0; i < CTLO._ciMaxAttributes; i++)
			{
				CAttr attr = tlo.GetAttr(i);
				if (attr != null)
				{
					attr.DataSet = this;
				}
			}
		}

		private CAttrVarLabel Label(enumTLO eTlo)
		{
			return new CAttrVarLabel(_label.GetLabel(eTlo));
		}

		private CAttrVarHelp Help(enumTLO eTlo)
		{
			return new CAttrVarHelp(_label.GetHelpLabel(eTlo));
		}

		private CTLOvariable AddVariable(enumTLO eTlo, CAttrVarHandling attrVarHandling, CAttrVarValidity attrVarValidity, CAttrVarRange attrVarRange,
			CAttrVarUnit attrVarUnit, CAttrVarType attrVarType, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums)
		{
			CTLOvariable tlo = new CTLOvariable(CConsts.GetEnumDescription(eTlo), Label(eTlo), Help(eTlo), attrVarHandling, attrVarValidity,
				attrVarRange, attrVarUnit, attrVarType, attrVarValue, attrVarEnums);
			AddTlo(eTlo, tlo);
			return tlo;
		}

		private CAttrVarRange Range(enumTLO eMin, enumTLO eMax)
		{
			return new CAttrVarRange(GetVar(eMin), GetVar(eMax));
		}

		/// <summary>
		/// A variable that only has a label (a text shown on the screens).
		/// </summary>
		private protected CTLOvariable AddVariable(enumTLO eTlo)
		{
			return AddVariable(eTlo, null, null, null, null, null, null, null);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, CAttrVarValue attrVarValue)
		{
			return AddVariable(eTlo, null, null, null, null, null, attrVarValue, null);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, Types.eHandling enHandling, CAttrVarValue attrVarValue)
		{
			return AddVariable(eTlo, new CAttrVarHandling(enHandling), null, null, null, null, attrVarValue, null);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, Types.eHandling enHandling, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums)
		{
			return AddVariable(eTlo, new CAttrVarHandling(enHandling), null, null, null, null, attrVarValue, attrVarEnums);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, Types.eHandling enHandling, CAttrVarUnit attrVarUnit, CAttrVarValue attrVarValue)
		{
			return AddVariable(eTlo, new CAttrVarHandling(enHandling), null, null, attrVarUnit, null, attrVarValue, null);
		}

		/// <summary>
		/// A variable whose value must lie between the values of the variables eMin and eMax (for
		/// a text: its length).
		/// </summary>
		private protected CTLOvariable AddVariable(enumTLO eTlo, Types.eHandling enHandling, CAttrVarUnit attrVarUnit, CAttrVarValue attrVarValue, enumTLO eMin, enumTLO eMax)
		{
			return AddVariable(eTlo, new CAttrVarHandling(enHandling), null, Range(eMin, eMax), attrVarUnit, null, attrVarValue, null);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, CAttrVarHandling attrVarHandling, CAttrVarValue attrVarValue)
		{
			return AddVariable(eTlo, attrVarHandling, null, null, null, null, attrVarValue, null);
		}

		private protected CTLOvariable AddVariable(enumTLO eTlo, CAttrVarHandling attrVarHandling, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums)
		{
			return AddVariable(eTlo, attrVarHandling, null, null, null, null, attrVarValue, attrVarEnums);
		}

		/// <summary>
		/// A variable that only holds a condition; other conditions combine it by reference.
		/// </summary>
		private protected CTLOvariable AddVariable(enumTLO eTlo, CAttrVarValidity attrVarValidity)
		{
			return AddVariable(eTlo, null, attrVarValidity, null, null, null, null, null);
		}

		/// <summary>
		/// The full form. The unit code, the two formats, the array flag and size are not used by
		/// this device (always 0) and are not kept.
		/// </summary>
		private protected CTLOvariable AddVariable(CAttrVarHandling attrVarHandling, enumTLO eTlo, int iUnitCode, int iDisplayFormat, int iEditFormat, bool bArray, int iArraySize,
			CAttrVarType attrVarType, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums, CAttrVarValidity attrVarValidity, CAttrVarRange attrVarRange)
		{
			return AddVariable(eTlo, attrVarHandling, attrVarValidity, attrVarRange, null, attrVarType, attrVarValue, attrVarEnums);
		}

		private protected CTLOvariable AddVariable(CAttrVarHandling attrVarHandling, enumTLO eTlo, int iUnitCode, int iDisplayFormat, int iEditFormat, bool bArray, int iArraySize,
			CAttrVarType attrVarType, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums, CAttrVarValidity attrVarValidity, enumTLO eMin, enumTLO eMax)
		{
			return AddVariable(eTlo, attrVarHandling, attrVarValidity, Range(eMin, eMax), null, attrVarType, attrVarValue, attrVarEnums);
		}

		/// <summary>
		/// A menu showing a custom control; the style names the control.
		/// </summary>
		private protected CTLOmenu AddMenu(enumTLO eTlo, CAttrMenuStyle attrMenuStyle)
		{
			CTLOmenu tlo = new CTLOmenu(CConsts.GetEnumDescription(eTlo), new CAttrMenuLabel(_label.GetLabel(eTlo)), new CAttrMenuHelp(_label.GetHelpLabel(eTlo)),
				new CAttrMenuItems(new short[0], false), null, attrMenuStyle);
			AddTlo(eTlo, tlo);
			return tlo;
		}

		private protected CTLOmenu AddMenu(enumTLO eTlo, enumTLO[] aeItems)
		{
			return AddMenu(eTlo, null, aeItems, false);
		}

		/// <summary>
		/// A menu that is shown only while its validity holds.
		/// </summary>
		private protected CTLOmenu AddMenu(enumTLO eTlo, CAttrMenuValidity attrMenuValidity, params enumTLO[] aeItems)
		{
			return AddMenu(eTlo, attrMenuValidity, aeItems, false);
		}

		/// <summary>
		/// A menu whose variables are shown read only.
		/// </summary>
		private protected CTLOmenu AddMenuRO(enumTLO eTlo, enumTLO[] aeItems)
		{
			return AddMenu(eTlo, null, aeItems, true);
		}

		private CTLOmenu AddMenu(enumTLO eTlo, CAttrMenuValidity attrMenuValidity, enumTLO[] aeItems, bool bReadOnly)
		{
			CTLOmenu tlo = new CTLOmenu(CConsts.GetEnumDescription(eTlo), new CAttrMenuLabel(_label.GetLabel(eTlo)), new CAttrMenuHelp(_label.GetHelpLabel(eTlo)),
				new CAttrMenuItems(GetVarArr(aeItems) ?? new short[0], bReadOnly), attrMenuValidity, null);
			AddTlo(eTlo, tlo);
			return tlo;
		}

		/// <summary>
		/// A method; running it starts the method class that CMethod registers for it.
		/// </summary>
		private protected CTLOmethod AddMethod(enumTLO eTlo)
		{
			CTLOmethod tlo = new CTLOmethod(CConsts.GetEnumDescription(eTlo), new CAttrMethodLabel(_label.GetLabel(eTlo)), new CAttrMethodHelp(_label.GetHelpLabel(eTlo)),
				null, new CAttrMethodExec());
			AddTlo(eTlo, tlo);
			return tlo;
		}

		/// <summary>
		/// A HART command: the request carries the write variables in order, the reply fills the
		/// read variables in order.
		/// </summary>
		private protected void AddCmd(int iCmd, short[] ashWriteVarIds, short[] ashReadVarIds, CResponseCode[] aResponseCodes)
		{
			_alCmds.Add(new CCmd(iCmd, ashWriteVarIds, ashReadVarIds, aResponseCodes));
		}

		/// <summary>
		/// The enumeration items eFirst to eLast (consecutive keys), each a variable whose value is
		/// the item's code from the labels; an item that exists already is reused.
		/// </summary>
		private protected CTLO[] GetEnumItems(enumTLO eFirst, enumTLO eLast)
		{
			ArrayList alItems = new ArrayList();
			for (enumTLO e = eFirst; e <= eLast; e++)
			{
				alItems.Add(GetVar(e));
			}
			return (CTLO[])alItems.ToArray(typeof(CTLO));
		}

		private protected CAttrVarEnums CreateEnumItems(enumTLO eFirst, enumTLO eLast)
		{
			return new CAttrVarEnums(GetEnumItems(eFirst, eLast));
		}

		/// <summary>
		/// Bit enumeration items: each item's code is the mask of its bit.
		/// </summary>
		private protected CAttrVarEnums CreateBitEnum1Items(enumTLO eFirst, enumTLO eLast)
		{
			return CreateEnumItems(eFirst, eLast);
		}

		#endregion

		#region Access

		public CTLO GetTlo(short shTloId)
		{
			CTLO tlo = null;
			if (shTloId > 0 && shTloId < _alTlos.Count)
			{
				tlo = _alTlos[shTloId] as CTLO;
			}
			return tlo;
		}

		public CTLO GetTlo(string sTloName)
		{
			return GetTlo(GetTLOId(sTloName));
		}

		internal CTLO GetTlo(enumTLO eTlo, params int[] index)
		{
			return GetTlo(GetTLOId(CConsts.GetEnumDescription(eTlo, index)));
		}

		/// <summary>
		/// The variable of the key; an enumeration item (a key with a code in the labels) that is
		/// not yet a variable is added as one.
		/// </summary>
		internal CTLOvariable GetVar(enumTLO eTlo)
		{
			CTLOvariable tlo = GetTlo(eTlo) as CTLOvariable;
			if (tlo == null && _label.GetValue(eTlo) != int.MinValue)
			{
				tlo = AddVariable(eTlo, new CAttrVarValueInt4(_label.GetValue(eTlo)));
				((CAttrVarValue)tlo.GetAttr((short)Types.eAttributeTypeId.varValue)).Constant = true;
			}
			return tlo;
		}

		/// <summary>
		/// The TLO ids of the keys, in order; null for no keys.
		/// </summary>
		internal short[] GetVarArr(params enumTLO[] aeTlos)
		{
			if (aeTlos == null || aeTlos.Length == 0)
			{
				return null;
			}
			short[] ashIds = new short[aeTlos.Length];
			for (int i = 0; i < aeTlos.Length; i++)
			{
				ashIds[i] = GetTLOId(CConsts.GetEnumDescription(aeTlos[i]));
			}
			return ashIds;
		}

		internal CAttrVarValue GetAttrVarValue(enumTLO eTlo, params int[] index)
		{
			return GetAttrVarValue(GetTLOId(CConsts.GetEnumDescription(eTlo, index)));
		}

		public CAttrVarValue GetAttrVarValue(short shTloId)
		{
			CTLO tlo = GetTlo(shTloId);
			return tlo == null ? null : tlo.GetAttr((short)Types.eAttributeTypeId.varValue) as CAttrVarValue;
		}

		public short GetTLOId(string sTloName)
		{
			object id = sTloName == null ? null : _htTloIds[sTloName];
			return id == null ? (short)0 : (short)id;
		}

		public string GetTLOName(short shTloId)
		{
			CTLO tlo = GetTlo(shTloId);
			return tlo == null ? null : tlo.Name;
		}

		public string TloIdx2NameId(short shTloId)
		{
			return GetTLOName(shTloId);
		}

		public Types.eTLOKind GetTLOKind(short shTloId)
		{
			CTLO tlo = GetTlo(shTloId);
			return tlo == null ? (Types.eTLOKind)0 : tlo.Kind;
		}

		/// <summary>
		/// The attribute id of the attribute type of the TLO, 0 when the TLO has no such
		/// attribute. For ATTR_Persist it is non-zero when the TLO's value belongs to the stored
		/// data set.
		/// </summary>
		public int GetTLOAttributeId(short shTloId, short shAttributeTypeId)
		{
			CTLO tlo = GetTlo(shTloId);
			if (tlo == null || shAttributeTypeId < 0)
			{
				return 0;
			}
			if (shAttributeTypeId == (short)Types.eTLOAttributeTypeId.ATTR_Persist)
			{
				CAttrVarValue value = GetAttrVarValue(shTloId);
				return value != null && value.IsPersistent ? CDataBase.TLOAttrTypeId2AttrId(shTloId, shAttributeTypeId) : 0;
			}
			if (shAttributeTypeId >= CTLO._ciMaxAttributes || tlo.GetAttr(shAttributeTypeId) == null)
			{
				return 0;
			}
			return CDataBase.TLOAttrTypeId2AttrId(shTloId, shAttributeTypeId);
		}

		#endregion

		#region Commands

		/// <summary>
		/// The command that writes the variable: one that carries it in its request, else one
		/// with a request whose reply holds it (a method's response variable). The command that
		/// reads it: one whose reply holds it, a command that writes nothing preferred.
		/// </summary>
		public CCmd FindCmd(short shTloId, bool bWrite)
		{
			CCmd found = null;
			foreach (CCmd cmd in _alCmds)
			{
				bool bInRequest = cmd.WriteVarIds != null && Array.IndexOf(cmd.WriteVarIds, shTloId) >= 0;
				bool bInReply = cmd.ReadVarIds != null && Array.IndexOf(cmd.ReadVarIds, shTloId) >= 0;
				if (bWrite ? bInRequest : (bInReply && cmd.WriteVarIds == null))
				{
					return cmd;
				}
				if (found == null && bInReply && (!bWrite || cmd.WriteVarIds != null))
				{
					found = cmd;
				}
			}
			return found;
		}

		/// <summary>
		/// Reads the variable again from the device (online dataset only).
		/// </summary>
		public void RefreshVariable(short shTloId)
		{
			CAttrVarValue value = GetAttrVarValue(shTloId);
			if (_db != null && value != null && _enOnOffline == Types.eOnOfflineIdx.Online)
			{
				CCmd cmd = value.GetReadCmd();
				if (cmd != null)
				{
					_db.AddReadTransactionRequest(new CCmdQueueItem(_db, cmd, value, null, null));
				}
			}
		}

		/// <summary>
		/// Reads again the observed dynamic variables whose last read is older than the dynamic
		/// refresh time.
		/// </summary>
		public void CheckRefreshTime()
		{
			if (_db == null)
			{
				return;
			}
			TimeSpan refresh = TimeSpan.FromSeconds(Math.Min(_db.GetDynamicRefreshTime(), 86400));
			for (short i = 1; i < _alTlos.Count; i++)
			{
				CAttrVarValue value = GetAttrVarValue(i);
				if (value != null && value.IsDynamic && value.HasObservers && !value.IsLocal && DateTime.Now - value.LastRead >= refresh)
				{
					RefreshVariable(i);
				}
			}
		}

		#endregion

		#region Checks

		/// <summary>
		/// True when a user may set the value: it lies in the variable's range (a text: its
		/// length) and, for a variable with enumeration items (not a bit enumeration), it is the
		/// code of one of them.
		/// </summary>
		public bool AcceptsValue(CAttrVarValue value, object newValue)
		{
			CTLO tlo = GetTlo(value.TloId);
			if (tlo == null)
			{
				return true;
			}
			CAttrVarRange range = tlo.GetAttr((short)Types.eAttributeTypeId.varRange) as CAttrVarRange;
			if (range != null && !range.CheckValue(newValue))
			{
				return false;
			}
			CAttrVarEnums enums = tlo.GetAttr((short)Types.eAttributeTypeId.varEnums) as CAttrVarEnums;
			if (enums != null && enums.Count > 0 && !(value is CAttrVarValueBitEnum1))
			{
				CAttrVarValue probe = (CAttrVarValue)value.Copy();
				value.ClearCopiedRef();
				return probe.ValueSetValue(newValue) && enums.IsValidCode(Convert.ToInt64(probe.GetValueAnyType()));
			}
			return true;
		}

		#endregion

		#region Dependencies

		/// <summary>
		/// Recalculates the attributes that are computed from the variable (conditions, bit
		/// masks, ...) after its value changed.
		/// </summary>
		public void RecalcDependents(short shTloId)
		{
			// A condition built on a condition recalculates in turn; the depth stops a cycle.
			if (_iRecalcDepth > 8)
			{
				return;
			}
			_iRecalcDepth++;
			try
			{
				for (short i = 1; i < _alTlos.Count; i++)
				{
					CTLO tlo = _alTlos[i] as CTLO;
					if (tlo == null)
					{
						continue;
					}
					for (short j = 0; j < CTLO._ciMaxAttributes; j++)
					{
						CAttr attr = tlo.GetAttr(j);
						if (attr != null && attr.DependsOn(shTloId))
						{
							attr.MarkDirty();
							attr.Recalc();
						}
					}
				}
			}
			finally
			{
				_iRecalcDepth--;
			}
		}

		#endregion

		#region Labels

		internal string GetLabel(enumTLO eTlo, params int[] index)
		{
			return CAttrVarLabel.LangText(_label.GetLabel(eTlo), _sLangId);
		}

		internal string GetHelpLabel(enumTLO eTlo)
		{
			return CAttrVarLabel.LangText(_label.GetHelpLabel(eTlo), _sLangId);
		}

		/// <summary>
		/// The code of an enumeration item, int.MinValue for a key without one.
		/// </summary>
		internal int GetValue(enumTLO eTlo)
		{
			return _label.GetValue(eTlo);
		}

		/// <summary>
		/// Switches the texts to the language; the observers of labels and help texts are told.
		/// </summary>
		public void SetLanguageId(string sLangId)
		{
			_sLangId = sLangId;
			foreach (CTLO tlo in _alTlos)
			{
				if (tlo != null)
				{
					tlo.GetAttr((short)Types.eAttributeTypeId.varLabel)?.NotifyObservers();
					tlo.GetAttr((short)Types.eAttributeTypeId.varHelp)?.NotifyObservers();
				}
			}
		}

		#endregion
	}
}
