using System;
using System.Collections;
using System.Text;

namespace DeviceDriver
{
	/// <summary>
	/// Base class of the value attribute of a variable (slot varValue). A value has a device
	/// encoding (ByteArrayValue, ByteSize bytes, HART byte order, high byte first) that the
	/// commands carry, a text form, and the storage, edit and communication state of the value.
	/// Unless UnsynchronizedStorages is set, the online and offline storages of a variable are
	/// kept equal: a value set in one dataset is copied into the other.
	/// </summary>
	public abstract class CAttrVarValue : CAttr, Types.IParamValueString
	{
		#region Members
		private bool _bConstant = false;
		private bool _bLocal = false;
		private bool _bDynamic = false;
		private bool _bTemporary = false;
		private bool _bNonPersistent = false;
		private bool _bUnsynchronizedStorages = false;
		private bool _bSingleStorage = false;

		private bool _bEdited = false;
		private bool _bEditActive = false;
		private int _iWriteActive = 0;
		private bool _bCommError = false;
		private bool _bReadDone = false;
		private byte _byLastResponseCode = 0;
		private DateTime _dtLastRead = DateTime.MinValue;
		private ArrayList _alRefreshRelations = new ArrayList();
		#endregion

		protected CAttrVarValue() : base((short)Types.eAttributeTypeId.varValue)
		{
		}

		/// <summary>
		/// Copies the value and its storage settings; edit and communication state start anew.
		/// </summary>
		protected CAttrVarValue(CAttrVarValue src) : base(src)
		{
			_bConstant = src._bConstant;
			_bLocal = src._bLocal;
			_bDynamic = src._bDynamic;
			_bTemporary = src._bTemporary;
			_bNonPersistent = src._bNonPersistent;
			_bUnsynchronizedStorages = src._bUnsynchronizedStorages;
			_bSingleStorage = src._bSingleStorage;
			_alRefreshRelations = new ArrayList(src._alRefreshRelations);
		}

		#region Value, implemented per type

		/// <summary>
		/// Number of bytes of the device encoding; 0 for a value whose length is that of the data
		/// it receives.
		/// </summary>
		public abstract int ByteSize { get; }

		/// <summary>
		/// The device encoding of the value.
		/// </summary>
		public abstract byte[] ByteArrayValue { get; set; }

		public abstract string GetValueString();

		public abstract object GetValueAnyType();

		/// <summary>
		/// Takes a new value (number, text, byte array, as the type allows); returns false when
		/// the value can't be taken, e.g. out of the type's range.
		/// </summary>
		protected abstract bool Handle_SetValue(object value);

		#endregion

		#region Setting values

		/// <summary>
		/// Sets the value without telling the observers. A constant keeps its value.
		/// </summary>
		public bool ValueSetValue(object value)
		{
			return SetStorage(value, false);
		}

		/// <summary>
		/// Sets the value and tells the observers when it changed.
		/// </summary>
		public bool SetValue(object value)
		{
			return SetStorage(value, true);
		}

		/// <summary>
		/// Sets the value as the device's own (a copied or received value): edit and
		/// communication error flags are cleared, and the observers are told.
		/// </summary>
		public bool SetValueAndFlags(object value)
		{
			bool bRet = SetStorage(value, false);
			_bEdited = false;
			_bCommError = false;
			NotifyObservers();
			return bRet;
		}

		/// <summary>
		/// Takes ByteSize bytes (all remaining bytes for ByteSize 0) of a reply from offset off
		/// and moves off past them. Missing bytes leave the value unchanged, and so does a write
		/// under way: the value set is the one it is to write.
		/// </summary>
		public void SetValueBytes(byte[] data, ref int off)
		{
			if (data == null)
			{
				return;
			}
			int iSize = ByteSize;
			if (iSize == 0)
			{
				iSize = Math.Max(0, data.Length - off);
			}
			if (off + iSize <= data.Length && _iWriteActive == 0)
			{
				byte[] abValue = new byte[iSize];
				Array.Copy(data, off, abValue, 0, iSize);
				byte[] abOld = ByteArrayValue;
				ByteArrayValue = abValue;
				_dtLastRead = DateTime.Now;
				if (!SameBytes(abOld, abValue))
				{
					ValueChanged(false);
				}
			}
			off += iSize;
		}

		public byte[] GetValueBytes()
		{
			return ByteArrayValue;
		}

		/// <summary>
		/// The device encoding as a hex string, the form kept in the persistent data.
		/// </summary>
		public string HexStringValue
		{
			get { return ConvertByteArrayToString(ByteArrayValue); }
			set
			{
				byte[] abValue = ConvertStringToByteArray(value);
				if (abValue != null)
				{
					ByteArrayValue = abValue;
					ValueChanged(false);
				}
			}
		}

		private bool SetStorage(object value, bool bNotify)
		{
			if (_bConstant)
			{
				return false;
			}
			byte[] abOld = ByteArrayValue;
			bool bRet = Handle_SetValue(value);
			if (bRet && !SameBytes(abOld, ByteArrayValue))
			{
				ValueChanged(bNotify);
			}
			return bRet;
		}

		/// <summary>
		/// After a change: the other storage is brought along, values computed from this one
		/// are recalculated, and the observers are told when bNotify.
		/// </summary>
		private void ValueChanged(bool bNotify)
		{
			CDataSetBase ds = DataSet;
			if (ds != null)
			{
				if (!_bUnsynchronizedStorages && ds.Partner != null)
				{
					CAttrVarValue other = ds.Partner.GetAttrVarValue(TloId);
					if (other != null && other != this && !SameBytes(other.ByteArrayValue, ByteArrayValue))
					{
						other.ByteArrayValue = ByteArrayValue;
						other.NotifyObservers();
						ds.Partner.RecalcDependents(TloId);
					}
				}
				ds.RecalcDependents(TloId);
			}
			if (bNotify)
			{
				NotifyObservers();
			}
		}

		/// <summary>
		/// Tells the observers the current value.
		/// </summary>
		public void CallUpdate()
		{
			NotifyObservers();
		}

		/// <summary>
		/// Hands the value to a set-value callback, e.g. the one of a finished transaction.
		/// </summary>
		public void DoUpdate(Types.tSetValueCallBack callBack)
		{
			if (callBack != null)
			{
				callBack(this, ParamFlags, AttrId, OnOffline);
			}
		}

		#endregion

		#region Storage settings

		/// <summary>
		/// A constant can't be changed by setting a value.
		/// </summary>
		public bool Constant
		{
			get { return _bConstant; }
			set { _bConstant = value; }
		}

		/// <summary>
		/// Local variables are never read from or written to the device.
		/// </summary>
		public void SetLocal()
		{
			_bLocal = true;
		}

		public bool IsLocal
		{
			get { return _bLocal || (GetReadCmd() == null && GetWriteCmd() == null); }
		}

		/// <summary>
		/// Dynamic variables are read again from the device after each refresh time.
		/// </summary>
		public void SetDynamic()
		{
			_bDynamic = true;
		}

		public bool IsDynamic
		{
			get { return _bDynamic; }
		}

		/// <summary>
		/// Temporary values are not stored in the project.
		/// </summary>
		public void SetTemporary()
		{
			_bTemporary = true;
		}

		public void SetNonPersistent()
		{
			_bNonPersistent = true;
		}

		/// <summary>
		/// True when the value belongs to the stored data set (persistent data).
		/// </summary>
		public bool IsPersistent
		{
			get { return !(_bTemporary || _bNonPersistent || _bConstant); }
		}

		public bool UnsynchronizedStorages
		{
			get { return _bUnsynchronizedStorages; }
			set { _bUnsynchronizedStorages = value; }
		}

		public bool SingleStorage
		{
			get { return _bSingleStorage; }
			set { _bSingleStorage = value; }
		}

		#endregion

		#region Edit and communication state

		public override Types.tParamFlags ParamFlags
		{
			get
			{
				Types.tParamFlags flags = 0;
				if (_bCommError)
				{
					flags |= Types.tParamFlags.ENF_COMM_ERROR;
				}
				if (_bEditActive || _iWriteActive > 0)
				{
					flags |= Types.tParamFlags.ENF_EDITACTIVE;
				}
				if (_bEdited)
				{
					flags |= Types.tParamFlags.nowriteonofflinecopy;
				}
				if (_bTemporary || _bNonPersistent)
				{
					flags |= Types.tParamFlags.cacheddata;
				}
				return flags;
			}
		}

		/// <summary>
		/// Marks the value as edited and not yet written to the device.
		/// </summary>
		public void SetEditFlag()
		{
			_bEdited = true;
		}

		public void ResetEditFlags()
		{
			_bEdited = false;
			_bEditActive = false;
		}

		public bool IsEdited
		{
			get { return _bEdited; }
		}

		public void EditActive()
		{
			_bEditActive = true;
		}

		public void EditDone()
		{
			_bEditActive = false;
		}

		/// <summary>
		/// Counts a write that is under way; CommunicationDone of the write counts it down.
		/// </summary>
		public void WriteActiveInc()
		{
			_iWriteActive++;
		}

		/// <summary>
		/// The end of a transaction that carried this value: the response code and the error
		/// state are kept; a successful write clears the edit flag.
		/// </summary>
		public void CommunicationDone(bool bSucc, byte byResponseCode, bool bRead)
		{
			_byLastResponseCode = byResponseCode;
			_bCommError = !bSucc;
			if (bRead)
			{
				_bReadDone = _bReadDone || bSucc;
			}
			else
			{
				if (_iWriteActive > 0)
				{
					_iWriteActive--;
				}
				if (bSucc)
				{
					_bEdited = false;
					_bEditActive = false;
				}
			}
		}

		public byte LastResponseCode
		{
			get { return _byLastResponseCode; }
		}

		/// <summary>
		/// True once the value was read from the device.
		/// </summary>
		public bool ReadDone
		{
			get { return _bReadDone; }
		}

		public DateTime LastRead
		{
			get { return _dtLastRead; }
		}

		#endregion

		#region Commands

		/// <summary>
		/// The command that reads this variable, null for none.
		/// </summary>
		public virtual CCmd GetReadCmd()
		{
			return DataSet != null ? DataSet.FindCmd(TloId, false) : null;
		}

		/// <summary>
		/// The command that writes this variable, null for none.
		/// </summary>
		public virtual CCmd GetWriteCmd()
		{
			return DataSet != null ? DataSet.FindCmd(TloId, true) : null;
		}

		/// <summary>
		/// The variable with the TLO id is read again whenever this one was read.
		/// </summary>
		public void AddRefreshRelation(short shTloId)
		{
			_alRefreshRelations.Add(shTloId);
		}

		public void RunRefreshRelations()
		{
			CDataSetBase ds = DataSet;
			if (ds != null)
			{
				foreach (short shTloId in _alRefreshRelations)
				{
					ds.RefreshVariable(shTloId);
				}
			}
		}

		#endregion

		#region Conversions

		/// <summary>
		/// The iSize low bytes of value, high byte first: 0x0102 with size 2 gives 01 02.
		/// </summary>
		public static byte[] ConvertIntToByteArray(ulong value, int iSize)
		{
			byte[] abRet = new byte[iSize];
			for (int i = iSize - 1; i >= 0; i--)
			{
				abRet[i] = (byte)(value & 0xff);
				value >>= 8;
			}
			return abRet;
		}

		public static byte[] ConvertIntToByteArray(long value, int iSize)
		{
			return ConvertIntToByteArray(unchecked((ulong)value), iSize);
		}

		/// <summary>
		/// The bytes as an unsigned number, high byte first.
		/// </summary>
		public static ulong ConvertByteArrayToInt(byte[] abValue)
		{
			ulong value = 0;
			foreach (byte by in abValue)
			{
				value = (value << 8) | by;
			}
			return value;
		}

		/// <summary>
		/// The text in the device's code page, cut or padded with blanks to iLength bytes.
		/// </summary>
		public static byte[] ConvertAsciiStringToByteArray(string sText, int iLength)
		{
			byte[] abText = Encoding.GetEncoding(CDataBase._csTextEncoding).GetBytes(sText ?? string.Empty);
			byte[] abRet = new byte[iLength];
			for (int i = 0; i < iLength; i++)
			{
				abRet[i] = i < abText.Length ? abText[i] : (byte)CDataBase._ccPadChar;
			}
			return abRet;
		}

		/// <summary>
		/// Two lower-case hex digits per byte.
		/// </summary>
		public static string ConvertByteArrayToString(byte[] abValue)
		{
			StringBuilder sb = new StringBuilder();
			if (abValue != null)
			{
				foreach (byte by in abValue)
				{
					sb.Append(by.ToString("x2"));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// A hex string as bytes; null for an odd length or a character that is no hex digit.
		/// </summary>
		public static byte[] ConvertStringToByteArray(string sHex)
		{
			if (sHex == null)
			{
				return new byte[0];
			}
			if (sHex.Length % 2 != 0)
			{
				return null;
			}
			byte[] abRet = new byte[sHex.Length / 2];
			for (int i = 0; i < abRet.Length; i++)
			{
				if (!byte.TryParse(sHex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out abRet[i]))
				{
					return null;
				}
			}
			return abRet;
		}

		/// <summary>
		/// A reversed copy, to turn the device's byte order into the machine's.
		/// </summary>
		public static byte[] RevertByteArray(byte[] abValue)
		{
			byte[] abRet = (byte[])abValue.Clone();
			Array.Reverse(abRet);
			return abRet;
		}

		protected static bool SameBytes(byte[] a, byte[] b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}
			if (a.Length != b.Length)
			{
				return false;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
