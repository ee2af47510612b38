using System;

namespace DeviceDriver
{
	/// <summary>
	/// Enumeration of 1 byte; the items and their texts are the variable's enums attribute.
	/// A status may name a companion time variable (CAttrVarValueTimeValue4): whenever the
	/// status is set or received, the companion takes the current time of day, so it tells when
	/// the status was last taken. The companion is found by its TLO id in the value's dataset.
	/// </summary>
	public class CAttrVarValueEnum1 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger1
	{
		private readonly short _shTimestampTloId = 0;

		public CAttrVarValueEnum1(byte byValue) : base(byValue, 1, false)
		{
		}

		public CAttrVarValueEnum1(byte byValue, CTLO tloTimestamp) : base(byValue, 1, false)
		{
			_shTimestampTloId = tloTimestamp == null ? (short)0 : tloTimestamp.TloId;
		}

		public CAttrVarValueEnum1(CAttrVarValueEnum1 src) : base(src)
		{
			_shTimestampTloId = src._shTimestampTloId;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueEnum1(this);
		}

		protected override long RawValue
		{
			get { return base.RawValue; }
			set
			{
				base.RawValue = value;
				StampCompanion();
			}
		}

		private void StampCompanion()
		{
			if (_shTimestampTloId != 0 && DataSet != null)
			{
				CAttrVarValueTimeValue4 timestamp = DataSet.GetAttrVarValue(_shTimestampTloId) as CAttrVarValueTimeValue4;
				if (timestamp != null)
				{
					timestamp.SetValue(DateTime.Now.TimeOfDay);
				}
			}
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
	/// Enumeration of 2 bytes, e.g. a country code.
	/// </summary>
	public class CAttrVarValueEnum2 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger2
	{
		public CAttrVarValueEnum2(ushort usValue) : base(usValue, 2, false)
		{
		}

		public CAttrVarValueEnum2(CAttrVarValueEnum2 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueEnum2(this);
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
	/// Bit enumeration of 1 byte: each item of the enums attribute is the mask of one bit, and
	/// any combination of bits is a value.
	/// </summary>
	public class CAttrVarValueBitEnum1 : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger1
	{
		public CAttrVarValueBitEnum1(byte byValue) : base(byValue, 1, false)
		{
		}

		public CAttrVarValueBitEnum1(CAttrVarValueBitEnum1 src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueBitEnum1(this);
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
	/// Enumeration of 1 byte that is a bit field of another variable (the source, e.g. a settings
	/// byte that a command carries): value = (source >> bit offset) AND mask. Setting it writes the
	/// field into the source's value (the source's observers are told); when the source changes,
	/// the field is recalculated. The source is found by its TLO id in the value's dataset; a
	/// value without a dataset keeps the field by itself.
	/// </summary>
	public class CAttrVarValueEnum1Mask : CAttrVarValueInteger, Types.IAttrValueUnsignedInteger1
	{
		#region Members
		private readonly short _shSourceTloId;
		private readonly int _iBitOffset;
		private readonly long _lMask;
		#endregion

		/// <summary>
		/// The field of the source starting at bit iBitOffset, iMask being the field's mask after
		/// the shift (1 for one bit, 3 for two, 15 for four). The flag is false for every variable
		/// of this device; its meaning is not known and it is not kept.
		/// </summary>
		public CAttrVarValueEnum1Mask(CTLOvariable source, int iBitOffset, int iMask, bool bFlag) : base(0, 1, false)
		{
			_shSourceTloId = source == null ? (short)0 : source.TloId;
			_iBitOffset = iBitOffset;
			_lMask = iMask & 0xff;
			CAttrVarValue value = source == null ? null : source.GetAttr((short)Types.eAttributeTypeId.varValue) as CAttrVarValue;
			if (value != null)
			{
				base.RawValue = Field(value);
			}
		}

		public CAttrVarValueEnum1Mask(CAttrVarValueEnum1Mask src) : base(src)
		{
			_shSourceTloId = src._shSourceTloId;
			_iBitOffset = src._iBitOffset;
			_lMask = src._lMask;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueEnum1Mask(this);
		}

		#region Value

		private CAttrVarValue Source
		{
			get { return DataSet == null ? null : DataSet.GetAttrVarValue(_shSourceTloId); }
		}

		private long Field(CAttrVarValue source)
		{
			return (long)(ConvertByteArrayToInt(source.ByteArrayValue) >> _iBitOffset) & _lMask;
		}

		/// <summary>
		/// Keeps the field and writes it into the source.
		/// </summary>
		protected override long RawValue
		{
			get { return base.RawValue; }
			set
			{
				base.RawValue = value;
				CAttrVarValue source = Source;
				if (source != null)
				{
					ulong ulOld = ConvertByteArrayToInt(source.ByteArrayValue);
					ulong ulNew = (ulOld & ~((ulong)_lMask << _iBitOffset)) | (((ulong)value & (ulong)_lMask) << _iBitOffset);
					if (ulNew != ulOld)
					{
						source.SetValue(ulNew);
					}
				}
			}
		}

		protected override bool InRange(long lValue)
		{
			return lValue >= 0 && lValue <= _lMask;
		}

		/// <summary>
		/// The field travels in its source variable, so the source's commands read and write it.
		/// </summary>
		public override CCmd GetReadCmd()
		{
			CAttrVarValue source = Source;
			return source == null ? null : source.GetReadCmd();
		}

		public override CCmd GetWriteCmd()
		{
			CAttrVarValue source = Source;
			return source == null ? null : source.GetWriteCmd();
		}

		public byte GetValue()
		{
			return (byte)RawValue;
		}

		public override object GetValueAnyType()
		{
			return GetValue();
		}

		#endregion

		#region Recalculation

		public override bool DependsOn(short shTloId)
		{
			return shTloId == _shSourceTloId;
		}

		/// <summary>
		/// Takes the field from the source again; true when it changed.
		/// </summary>
		protected override bool Handle_Recalc()
		{
			CAttrVarValue source = Source;
			if (source == null)
			{
				return false;
			}
			long lField = Field(source);
			if (lField == base.RawValue)
			{
				return false;
			}
			base.RawValue = lField;
			return true;
		}

		#endregion
	}
}
