using System;
using System.Globalization;

namespace DeviceDriver
{
	/// <summary>
	/// Base of the integer values of 1 to 4 bytes, signed or unsigned. The device encoding is the
	/// number high byte first (a signed number in two's complement). A new value may be given as
	/// any .NET number, a bool, a text (decimal, or hex with "0x") or the device encoding; it is
	/// taken only when it is a whole number within the type's range.
	/// </summary>
	public abstract class CAttrVarValueInteger : CAttrVarValue
	{
		#region Members
		private readonly int _iByteSize;
		private readonly bool _bSigned;
		private long _lValue;
		#endregion

		protected CAttrVarValueInteger(long lValue, int iByteSize, bool bSigned)
		{
			_iByteSize = iByteSize;
			_bSigned = bSigned;
			_lValue = lValue;
		}

		protected CAttrVarValueInteger(CAttrVarValueInteger src) : base(src)
		{
			_iByteSize = src._iByteSize;
			_bSigned = src._bSigned;
			_lValue = src._lValue;
		}

		#region Value

		/// <summary>
		/// The stored number. Derived values that keep their number elsewhere (a bit field of
		/// another variable) or react to a new number override it.
		/// </summary>
		protected virtual long RawValue
		{
			get { return _lValue; }
			set { _lValue = value; }
		}

		protected long MinValue
		{
			get { return _bSigned ? -(1L << (_iByteSize * 8 - 1)) : 0; }
		}

		protected long MaxValue
		{
			get { return _bSigned ? (1L << (_iByteSize * 8 - 1)) - 1 : (1L << (_iByteSize * 8)) - 1; }
		}

		/// <summary>
		/// True when the number may be stored; the type's range unless a derived value narrows it.
		/// </summary>
		protected virtual bool InRange(long lValue)
		{
			return lValue >= MinValue && lValue <= MaxValue;
		}

		public override int ByteSize
		{
			get { return _iByteSize; }
		}

		/// <summary>
		/// The number high byte first; bytes of another length than ByteSize are ignored.
		/// </summary>
		public override byte[] ByteArrayValue
		{
			get { return ConvertIntToByteArray((ulong)RawValue, _iByteSize); }
			set
			{
				if (value != null && value.Length == _iByteSize)
				{
					RawValue = FromBytes(value);
				}
			}
		}

		private long FromBytes(byte[] abValue)
		{
			long lValue = (long)ConvertByteArrayToInt(abValue);
			if (_bSigned && lValue > MaxValue)
			{
				lValue -= 1L << (_iByteSize * 8);
			}
			return lValue;
		}

		public override string GetValueString()
		{
			return RawValue.ToString(CultureInfo.InvariantCulture);
		}

		protected override bool Handle_SetValue(object value)
		{
			long lValue;
			byte[] abValue = value as byte[];
			if (abValue != null)
			{
				if (abValue.Length != _iByteSize)
				{
					return false;
				}
				lValue = FromBytes(abValue);
			}
			else if (!TryGetInteger(value, out lValue))
			{
				return false;
			}
			if (!InRange(lValue))
			{
				return false;
			}
			RawValue = lValue;
			return true;
		}

		#endregion

		#region Conversions

		/// <summary>
		/// The value as a whole number: integral types, bool, enums, floating point numbers without
		/// a fraction, and texts holding such a number ("12", "-3", "1e3", "0x1F"). False for
		/// anything else and for numbers beyond the long range.
		/// </summary>
		internal static bool TryGetInteger(object value, out long lValue)
		{
			lValue = 0;
			decimal dValue;
			if (!TryGetNumber(value, out dValue) || dValue != decimal.Truncate(dValue) ||
				dValue < long.MinValue || dValue > long.MaxValue)
			{
				return false;
			}
			lValue = (long)dValue;
			return true;
		}

		/// <summary>
		/// The value as a decimal number: any .NET number, bool (1 or 0), an enum, or a text with a
		/// number in the invariant or the current culture, or hex with the prefix "0x".
		/// </summary>
		internal static bool TryGetNumber(object value, out decimal dValue)
		{
			dValue = 0;
			if (value == null)
			{
				return false;
			}
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Boolean:
					dValue = (bool)value ? 1 : 0;
					return true;
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Decimal:
					dValue = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
					return true;
				case TypeCode.Single:
				case TypeCode.Double:
					double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					if (double.IsNaN(d) || Math.Abs(d) >= 7.9e28)
					{
						return false;
					}
					dValue = (decimal)d;
					return true;
				case TypeCode.String:
					return TryParseNumber((string)value, out dValue);
				default:
					return false;
			}
		}

		private static bool TryParseNumber(string sValue, out decimal dValue)
		{
			dValue = 0;
			string s = sValue.Trim();
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				ulong ulValue;
				if (!ulong.TryParse(s.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ulValue))
				{
					return false;
				}
				dValue = ulValue;
				return true;
			}
			return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ||
				decimal.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue);
		}

		#endregion
	}

	/// <summary>
	/// Unsigned integer of 1 byte.
	/// </summary>
	public class CAttrVarValueUInt1 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger1
	{
		public CAttrVarValueUInt1(byte byValue) : base(byValue, 1, false)
		{
		}

		public CAttrVarValueUInt1(CAttrVarValueUInt1 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt1(this);
		}

		public byte GetValue()
		{
			return (byte)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// Unsigned integer of 2 bytes.
	/// </summary>
	public class CAttrVarValueUInt2 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger2
	{
		public CAttrVarValueUInt2(ushort usValue) : base(usValue, 2, false)
		{
		}

		public CAttrVarValueUInt2(CAttrVarValueUInt2 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt2(this);
		}

		public ushort GetValue()
		{
			return (ushort)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// Unsigned integer of 3 bytes (0 to 16777215), e.g. a HART device id.
	/// </summary>
	public class CAttrVarValueUInt3 : CAttrVarValueInteger
	{
		public CAttrVarValueUInt3(uint uiValue) : base(uiValue & 0xffffff, 3, false)
		{
		}

		public CAttrVarValueUInt3(CAttrVarValueUInt3 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt3(this);
		}

		public uint GetValue()
		{
			return (uint)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// Unsigned integer of 4 bytes.
	/// </summary>
	public class CAttrVarValueUInt4 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger4
	{
		public CAttrVarValueUInt4(uint uiValue) : base(uiValue, 4, false)
		{
		}

		public CAttrVarValueUInt4(CAttrVarValueUInt4 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt4(this);
		}

		public uint GetValue()
		{
			return (uint)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// An IPv4 address kept as a 4-byte number, first octet in the high byte; its text is the
	/// dotted form "192.168.1.1". A text value must be such a dotted address.
	/// </summary>
	public class CAttrVarValueUInt4IPV4Address : CAttrVarValueUInt4
	{
		public CAttrVarValueUInt4IPV4Address(string sAddress) : base(0)
		{
			uint uiAddress;
			if (TryParseAddress(sAddress, out uiAddress))
			{
				RawValue = uiAddress;
			}
		}

		public CAttrVarValueUInt4IPV4Address(CAttrVarValueUInt4IPV4Address src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt4IPV4Address(this);
		}

		public override string GetValueString()
		{
			byte[] abValue = ByteArrayValue;
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", abValue[0], abValue[1], abValue[2], abValue[3]);
		}

		protected override bool Handle_SetValue(object value)
		{
			string sAddress = value as string;
			if (sAddress == null)
			{
				return base.Handle_SetValue(value);
			}
			uint uiAddress;
			if (!TryParseAddress(sAddress, out uiAddress))
			{
				return false;
			}
			RawValue = uiAddress;
			return true;
		}

		/// <summary>
		/// Four decimal octets 0 to 255 separated by dots.
		/// </summary>
		private static bool TryParseAddress(string sAddress, out uint uiAddress)
		{
			uiAddress = 0;
			string[] asParts = (sAddress ?? string.Empty).Trim().Split('.');
			if (asParts.Length != 4)
			{
				return false;
			}
			foreach (string sPart in asParts)
			{
				byte byOctet;
				if (sPart.Length == 0 || !byte.TryParse(sPart, NumberStyles.None, CultureInfo.InvariantCulture, out byOctet))
				{
					return false;
				}
				uiAddress = (uiAddress << 8) | byOctet;
			}
			return true;
		}
	}

	/// <summary>
	/// One 4-byte part of the network join key. Its text is the part as 8 hex digits, and a text
	/// value is read as hex (1 to 8 digits, "0x" allowed), as join keys are written in hex.
	/// </summary>
	public class CAttrVarValueUInt4PasswordJoinKey : CAttrVarValueUInt4
	{
		public CAttrVarValueUInt4PasswordJoinKey(uint uiValue) : base(uiValue)
		{
		}

		public CAttrVarValueUInt4PasswordJoinKey(CAttrVarValueUInt4PasswordJoinKey src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueUInt4PasswordJoinKey(this);
		}

		public override string GetValueString()
		{
			return GetValue().ToString("X8", CultureInfo.InvariantCulture);
		}

		protected override bool Handle_SetValue(object value)
		{
			string sKey = value as string;
			if (sKey == null)
			{
				return base.Handle_SetValue(value);
			}
			sKey = sKey.Trim();
			if (sKey.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				sKey = sKey.Substring(2);
			}
			uint uiKey;
			if (sKey.Length == 0 || sKey.Length > 8 ||
				!uint.TryParse(sKey, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uiKey))
			{
				return false;
			}
			RawValue = uiKey;
			return true;
		}
	}

	/// <summary>
	/// Signed integer of 1 byte.
	/// </summary>
	public class CAttrVarValueInt1 : CAttrVarValueInteger
	{
		public CAttrVarValueInt1(sbyte sbValue) : base(sbValue, 1, true)
		{
		}

		public CAttrVarValueInt1(CAttrVarValueInt1 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueInt1(this);
		}

		public sbyte GetValue()
		{
			return (sbyte)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// Signed integer of 4 bytes.
	/// </summary>
	public class CAttrVarValueInt4 : CAttrVarValueInteger, Types.IAttrValueSignedInteger4
	{
		public CAttrVarValueInt4(int iValue) : base(iValue, 4, true)
		{
		}

		public CAttrVarValueInt4(CAttrVarValueInt4 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueInt4(this);
		}

		public int GetValue()
		{
			return (int)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}
	}

	/// <summary>
	/// IEEE 754 single precision number, 4 bytes high byte first. A new value may be any .NET
	/// number within the float range (NaN and infinities as float or double), a text with a
	/// number in the invariant or the current culture, or the device encoding.
	/// </summary>
	public class CAttrVarValueReal4 : CAttrVarValue
	{
		private float _fValue;

		public CAttrVarValueReal4(float fValue)
		{
			_fValue = fValue;
		}

		public CAttrVarValueReal4(CAttrVarValueReal4 src) : base(src)
		{
			_fValue = src._fValue;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueReal4(this);
		}

		public float GetValue()
		{
			return _fValue;
		}

		public override int ByteSize
		{
			get { return 4; }
		}

		public override byte[] ByteArrayValue
		{
			get
			{
				byte[] abValue = BitConverter.GetBytes(_fValue);
				return BitConverter.IsLittleEndian ? RevertByteArray(abValue) : abValue;
			}
			set
			{
				if (value != null && value.Length == 4)
				{
					_fValue = ToFloat(value);
				}
			}
		}

		private static float ToFloat(byte[] abValue)
		{
			return BitConverter.ToSingle(BitConverter.IsLittleEndian ? RevertByteArray(abValue) : abValue, 0);
		}

		public override string GetValueString()
		{
			return _fValue.ToString(CultureInfo.InvariantCulture);
		}

		public override object GetValueAnyType()
		{
			return _fValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			double dValue;
			if (value is byte[])
			{
				byte[] abValue = (byte[])value;
				if (abValue.Length != 4)
				{
					return false;
				}
				_fValue = ToFloat(abValue);
				return true;
			}
			if (value is float || value is double)
			{
				dValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			else if (value is string)
			{
				string s = ((string)value).Trim();
				if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) &&
					!double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
				{
					return false;
				}
			}
			else
			{
				decimal dNumber;
				if (!CAttrVarValueInteger.TryGetNumber(value, out dNumber))
				{
					return false;
				}
				dValue = (double)dNumber;
			}
			if (!double.IsNaN(dValue) && !double.IsInfinity(dValue) && Math.Abs(dValue) > float.MaxValue)
			{
				return false;
			}
			_fValue = (float)dValue;
			return true;
		}
	}
}
