using System;

namespace DeviceDriver
{
	/// <summary>
	/// Range of a variable (slot varRange): its value must lie between the values of the min and
	/// max variables, inclusive; for a text variable it is the length that must lie between them.
	/// The bounds are read through the dataset each time, by TLO id.
	/// </summary>
	public class CAttrVarRange : CAttr
	{
		private readonly short _shMinTloId = 0;
		private readonly short _shMaxTloId = 0;
		private double _dLastMin = double.NaN;
		private double _dLastMax = double.NaN;

		public CAttrVarRange(CTLOvariable min, CTLOvariable max) : base((short)Types.eAttributeTypeId.varRange)
		{
			_shMinTloId = min == null ? (short)0 : min.TloId;
			_shMaxTloId = max == null ? (short)0 : max.TloId;
		}

		public CAttrVarRange(CAttrVarRange src) : base(src)
		{
			_shMinTloId = src._shMinTloId;
			_shMaxTloId = src._shMaxTloId;
		}

		public override CAttr Copy()
		{
			return new CAttrVarRange(this);
		}

		#region Bounds

		/// <summary>
		/// The lower bound; double.MinValue when it can't be read.
		/// </summary>
		public double Min
		{
			get { return Bound(_shMinTloId, double.MinValue); }
		}

		/// <summary>
		/// The upper bound; double.MaxValue when it can't be read.
		/// </summary>
		public double Max
		{
			get { return Bound(_shMaxTloId, double.MaxValue); }
		}

		private double Bound(short shTloId, double dDefault)
		{
			CAttrVarValue value = DataSet == null ? null : DataSet.GetAttrVarValue(shTloId);
			double d;
			return value != null && Measure(value.GetValueAnyType(), false, out d) ? d : dDefault;
		}

		#endregion

		#region Check

		/// <summary>
		/// True when the value (a number, a text, a byte array or a value attribute) lies in the
		/// range; a text given for a variable that is no text is checked as the value it becomes
		/// (but for a join key part, whose range is the length of its hex text), else for a text or
		/// byte array its length is checked. A value that is neither passes.
		/// </summary>
		public bool CheckValue(object value)
		{
			CAttrVarValue attrValue = value as CAttrVarValue;
			CAttrVarValue variable = DataSet == null ? null : DataSet.GetAttrVarValue(TloId);
			if (value is string && variable != null && !(variable.GetValueAnyType() is string) && !(variable is CAttrVarValueUInt4PasswordJoinKey))
			{
				attrValue = (CAttrVarValue)variable.Copy();
				variable.ClearCopiedRef();
				attrValue.ValueSetValue(value);
			}
			if (attrValue != null)
			{
				value = attrValue.GetValueAnyType();
			}
			double d;
			if (!Measure(value, true, out d))
			{
				return true;
			}
			return d >= Min && d <= Max;
		}

		/// <summary>
		/// True when the current value of the variable lies in the range.
		/// </summary>
		public bool IsValueInRange
		{
			get
			{
				CAttrVarValue value = DataSet == null ? null : DataSet.GetAttrVarValue(TloId);
				return value == null || CheckValue(value);
			}
		}

		private static bool Measure(object value, bool bLength, out double d)
		{
			d = 0;
			if (value == null)
			{
				return false;
			}
			if (bLength && value is string)
			{
				d = ((string)value).Length;
				return true;
			}
			if (bLength && value is byte[])
			{
				d = ((byte[])value).Length;
				return true;
			}
			if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is char))
			{
				try
				{
					d = Convert.ToDouble(value);
					return true;
				}
				catch (FormatException)
				{
				}
				catch (InvalidCastException)
				{
				}
			}
			return false;
		}

		#endregion

		#region Recalculation

		public override bool DependsOn(short shTloId)
		{
			return shTloId != 0 && (shTloId == _shMinTloId || shTloId == _shMaxTloId);
		}

		protected override bool Handle_Recalc()
		{
			double dMin = Min;
			double dMax = Max;
			bool bChanged = !dMin.Equals(_dLastMin) || !dMax.Equals(_dLastMax);
			_dLastMin = dMin;
			_dLastMax = dMax;
			return bChanged;
		}

		#endregion
	}
}
