using System;
using System.Globalization;
using System.Text;

namespace DeviceDriver
{
	/// <summary>
	/// Text in the device's code page (CDataBase._csTextEncoding). With a byte size the device
	/// encoding has exactly that many bytes, padded with CDataBase._ccPadChar, and a longer text is
	/// refused; the pad characters (and NULs) at the end are not part of the text. Byte size 0 is
	/// a text of any length, e.g. an XML document, whose encoding is the text itself.
	/// A new value may be a text, any other value as its invariant text (a number, a GUID), or
	/// the device encoding.
	/// </summary>
	public class CAttrVarValueAsciiString : CAttrVarValue, Types.IParamValueStringAscii
	{
		#region Members
		private readonly int _iByteSize;
		private string _sValue;
		#endregion

		public CAttrVarValueAsciiString(string sValue, int iByteSize)
		{
			_iByteSize = iByteSize;
			_sValue = sValue ?? string.Empty;
			if (_iByteSize > 0 && _sValue.Length > _iByteSize)
			{
				_sValue = _sValue.Substring(0, _iByteSize);
			}
		}

		public CAttrVarValueAsciiString(CAttrVarValueAsciiString src) : base(src)
		{
			_iByteSize = src._iByteSize;
			_sValue = src._sValue;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueAsciiString(this);
		}

		#region Value

		private static Encoding TextEncoding
		{
			get { return Encoding.GetEncoding(CDataBase._csTextEncoding); }
		}

		public override int ByteSize
		{
			get { return _iByteSize; }
		}

		public override byte[] ByteArrayValue
		{
			get
			{
				return _iByteSize > 0 ? ConvertAsciiStringToByteArray(_sValue, _iByteSize) : TextEncoding.GetBytes(_sValue);
			}
			set
			{
				if (value != null)
				{
					_sValue = FromBytes(value);
				}
			}
		}

		private string FromBytes(byte[] abValue)
		{
			string sValue = TextEncoding.GetString(abValue);
			return _iByteSize > 0 ? sValue.TrimEnd(CDataBase._ccPadChar, '\0') : sValue;
		}

		public override string GetValueString()
		{
			return _sValue;
		}

		public override object GetValueAnyType()
		{
			return _sValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			if (value == null)
			{
				return false;
			}
			byte[] abValue = value as byte[];
			if (abValue != null)
			{
				if (_iByteSize > 0 && abValue.Length > _iByteSize)
				{
					return false;
				}
				_sValue = FromBytes(abValue);
				return true;
			}
			string sValue = Convert.ToString(value, CultureInfo.InvariantCulture);
			if (_iByteSize > 0 && TextEncoding.GetByteCount(sValue) > _iByteSize)
			{
				return false;
			}
			_sValue = sValue;
			return true;
		}

		#endregion
	}

	/// <summary>
	/// HART packed ASCII: 6 bits per character, 4 characters in 3 bytes, so a packed byte size of
	/// 6 holds 8 characters. Only the characters 0x20 to 0x5F exist (lower case letters are taken
	/// as upper case); code c is the low 6 bits of the character, and unpacking gives c + 0x40 for
	/// c below 0x20. Texts are padded with blanks, which are not part of the text.
	/// </summary>
	public class CAttrVarValuePackedAsciiString : CAttrVarValue, Types.IParamValueStringAscii
	{
		#region Members
		private readonly int _iByteSize;
		private string _sValue = string.Empty;
		#endregion

		public CAttrVarValuePackedAsciiString(string sValue, int iPackedByteSize)
		{
			_iByteSize = iPackedByteSize;
			string sPacked = (sValue ?? string.Empty).ToUpperInvariant();
			if (sPacked.Length > MaxChars)
			{
				sPacked = sPacked.Substring(0, MaxChars);
			}
			if (IsPackable(sPacked))
			{
				_sValue = sPacked.TrimEnd(' ');
			}
		}

		public CAttrVarValuePackedAsciiString(CAttrVarValuePackedAsciiString src) : base(src)
		{
			_iByteSize = src._iByteSize;
			_sValue = src._sValue;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValuePackedAsciiString(this);
		}

		#region Value

		/// <summary>
		/// Number of characters the packed bytes hold.
		/// </summary>
		public int MaxChars
		{
			get { return _iByteSize * 4 / 3; }
		}

		public override int ByteSize
		{
			get { return _iByteSize; }
		}

		public override byte[] ByteArrayValue
		{
			get { return Pack(_sValue.PadRight(MaxChars, ' '), _iByteSize); }
			set
			{
				if (value != null && value.Length == _iByteSize)
				{
					_sValue = Unpack(value).TrimEnd(' ');
				}
			}
		}

		public override string GetValueString()
		{
			return _sValue;
		}

		public override object GetValueAnyType()
		{
			return _sValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			byte[] abValue = value as byte[];
			if (abValue != null)
			{
				if (abValue.Length != _iByteSize)
				{
					return false;
				}
				_sValue = Unpack(abValue).TrimEnd(' ');
				return true;
			}
			string sValue = value as string;
			if (sValue == null)
			{
				return false;
			}
			sValue = sValue.ToUpperInvariant();
			if (sValue.Length > MaxChars || !IsPackable(sValue))
			{
				return false;
			}
			_sValue = sValue.TrimEnd(' ');
			return true;
		}

		#endregion

		#region Packing

		private static bool IsPackable(string sValue)
		{
			foreach (char c in sValue)
			{
				if (c < 0x20 || c > 0x5f)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Packs the characters (6 bits each, first character in the high bits) into iSize bytes.
		/// </summary>
		private static byte[] Pack(string sValue, int iSize)
		{
			byte[] abRet = new byte[iSize];
			int iBit = 0;
			foreach (char c in sValue)
			{
				int iCode = c & 0x3f;
				for (int i = 5; i >= 0 && iBit < iSize * 8; i--, iBit++)
				{
					if ((iCode & (1 << i)) != 0)
					{
						abRet[iBit / 8] |= (byte)(0x80 >> (iBit % 8));
					}
				}
			}
			return abRet;
		}

		private static string Unpack(byte[] abValue)
		{
			StringBuilder sb = new StringBuilder();
			int iChars = abValue.Length * 8 / 6;
			for (int iChar = 0; iChar < iChars; iChar++)
			{
				int iCode = 0;
				for (int iBit = iChar * 6; iBit < iChar * 6 + 6; iBit++)
				{
					iCode = (iCode << 1) | ((abValue[iBit / 8] >> (7 - iBit % 8)) & 1);
				}
				sb.Append((char)(iCode < 0x20 ? iCode + 0x40 : iCode));
			}
			return sb.ToString();
		}

		#endregion
	}

	/// <summary>
	/// Raw bytes. With a size the value has exactly that many bytes (a shorter new value is
	/// filled up with zeros, a longer one refused); size 0 is a value of any length, e.g. a whole
	/// reply. Its text is the bytes in hex, and a new value may be bytes or such a hex text.
	/// </summary>
	public class CAttrVarValueOctetString : CAttrVarValue
	{
		#region Members
		private readonly int _iByteSize;
		private byte[] _abValue;
		#endregion

		public CAttrVarValueOctetString(byte[] abValue, int iByteSize)
		{
			_iByteSize = iByteSize;
			_abValue = Fit(abValue ?? new byte[0]);
		}

		public CAttrVarValueOctetString(CAttrVarValueOctetString src) : base(src)
		{
			_iByteSize = src._iByteSize;
			_abValue = (byte[])src._abValue.Clone();
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueOctetString(this);
		}

		#region Value

		/// <summary>
		/// A copy of the bytes, cut or filled up with zeros to the size (as they are for size 0).
		/// </summary>
		private byte[] Fit(byte[] abValue)
		{
			if (_iByteSize <= 0)
			{
				return (byte[])abValue.Clone();
			}
			byte[] abRet = new byte[_iByteSize];
			Array.Copy(abValue, abRet, Math.Min(abValue.Length, _iByteSize));
			return abRet;
		}

		public override int ByteSize
		{
			get { return _iByteSize; }
		}

		public override byte[] ByteArrayValue
		{
			get { return (byte[])_abValue.Clone(); }
			set
			{
				if (value != null)
				{
					_abValue = Fit(value);
				}
			}
		}

		public override string GetValueString()
		{
			return ConvertByteArrayToString(_abValue);
		}

		public override object GetValueAnyType()
		{
			return ByteArrayValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			byte[] abValue = value as byte[];
			if (abValue == null && value is string)
			{
				abValue = ConvertStringToByteArray(((string)value).Trim());
			}
			if (abValue == null || (_iByteSize > 0 && abValue.Length > _iByteSize))
			{
				return false;
			}
			_abValue = Fit(abValue);
			return true;
		}

		#endregion
	}

	/// <summary>
	/// An Ethernet MAC address, 6 bytes; its text is "00-1A-2B-3C-4D-5E". A new value may be the
	/// bytes, or a text of 12 hex digits, in pairs separated by '-' or ':' or not separated.
	/// </summary>
	public class CAttrVarValueMacAddress : CAttrVarValue
	{
		private const int _ciSize = 6;
		private byte[] _abValue = new byte[_ciSize];

		public CAttrVarValueMacAddress()
		{
		}

		public CAttrVarValueMacAddress(CAttrVarValueMacAddress src) : base(src)
		{
			_abValue = (byte[])src._abValue.Clone();
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueMacAddress(this);
		}

		#region Value

		public override int ByteSize
		{
			get { return _ciSize; }
		}

		public override byte[] ByteArrayValue
		{
			get { return (byte[])_abValue.Clone(); }
			set
			{
				if (value != null && value.Length == _ciSize)
				{
					_abValue = (byte[])value.Clone();
				}
			}
		}

		public override string GetValueString()
		{
			return BitConverter.ToString(_abValue);
		}

		public override object GetValueAnyType()
		{
			return GetValueString();
		}

		protected override bool Handle_SetValue(object value)
		{
			byte[] abValue = value as byte[];
			if (abValue == null && value is string)
			{
				string sHex = ((string)value).Trim();
				if (sHex.Length == 17)
				{
					for (int i = 2; i < sHex.Length; i += 3)
					{
						if (sHex[i] != '-' && sHex[i] != ':')
						{
							return false;
						}
					}
					sHex = sHex.Replace("-", string.Empty).Replace(":", string.Empty);
				}
				abValue = ConvertStringToByteArray(sHex);
			}
			if (abValue == null || abValue.Length != _ciSize)
			{
				return false;
			}
			_abValue = (byte[])abValue.Clone();
			return true;
		}

		#endregion
	}
}
