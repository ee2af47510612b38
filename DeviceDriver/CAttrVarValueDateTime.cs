using System;
using System.Globalization;

namespace DeviceDriver
{
	/// <summary>
	/// A HART date: 3 bytes day, month, year - 1900 (years 1900 to 2155). Its text is
	/// "yyyy-MM-dd"; a new value may be a DateTime, a text with a date (that form, or a date in the
	/// invariant or the current culture) or the device encoding. Dates that don't exist are
	/// refused, except from the device, whose bytes are kept as received.
	/// </summary>
	public class CAttrVarValueDate : CAttrVarValue
	{
		#region Members
		private byte _byDay;
		private byte _byMonth;
		private byte _byYear;
		#endregion

		public CAttrVarValueDate(int iDay, int iMonth, int iYear)
		{
			_byDay = (byte)iDay;
			_byMonth = (byte)iMonth;
			_byYear = (byte)(iYear - 1900);
		}

		public CAttrVarValueDate(CAttrVarValueDate src) : base(src)
		{
			_byDay = src._byDay;
			_byMonth = src._byMonth;
			_byYear = src._byYear;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueDate(this);
		}

		#region Value

		public int Day
		{
			get { return _byDay; }
		}

		public int Month
		{
			get { return _byMonth; }
		}

		public int Year
		{
			get { return _byYear + 1900; }
		}

		public override int ByteSize
		{
			get { return 3; }
		}

		public override byte[] ByteArrayValue
		{
			get { return new byte[] { _byDay, _byMonth, _byYear }; }
			set
			{
				if (value != null && value.Length == 3)
				{
					_byDay = value[0];
					_byMonth = value[1];
					_byYear = value[2];
				}
			}
		}

		public override string GetValueString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}", Year, _byMonth, _byDay);
		}

		/// <summary>
		/// The date as DateTime; DateTime.MinValue when the bytes are no valid date.
		/// </summary>
		public override object GetValueAnyType()
		{
			DateTime dt;
			return TryGetDate(_byDay, _byMonth, Year, out dt) ? dt : DateTime.MinValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			DateTime dt;
			if (value is DateTime)
			{
				dt = (DateTime)value;
			}
			else if (value is byte[])
			{
				byte[] abValue = (byte[])value;
				if (abValue.Length != 3 || !TryGetDate(abValue[0], abValue[1], abValue[2] + 1900, out dt))
				{
					return false;
				}
			}
			else if (value is string)
			{
				string s = ((string)value).Trim();
				if (!DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) &&
					!DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) &&
					!DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			if (dt.Year < 1900 || dt.Year > 2155)
			{
				return false;
			}
			_byDay = (byte)dt.Day;
			_byMonth = (byte)dt.Month;
			_byYear = (byte)(dt.Year - 1900);
			return true;
		}

		private static bool TryGetDate(int iDay, int iMonth, int iYear, out DateTime dt)
		{
			dt = DateTime.MinValue;
			if (iMonth < 1 || iMonth > 12 || iDay < 1 || iDay > DateTime.DaysInMonth(iYear, iMonth))
			{
				return false;
			}
			dt = new DateTime(iYear, iMonth, iDay);
			return true;
		}

		#endregion
	}

	/// <summary>
	/// A HART time of day: 4 bytes, unsigned count of 1/32 ms since midnight (less than one day).
	/// Its text is "HH:mm:ss", with ".fff" when there are milliseconds. A new value may be the
	/// count as any integral number, a TimeSpan, a DateTime (its time of day), a text with a time,
	/// or the device encoding.
	/// </summary>
	public class CAttrVarValueTimeValue4 : CAttrVarValue
	{
		/// <summary>
		/// Counts per millisecond.
		/// </summary>
		private const long _clTicksPerMs = 32;
		/// <summary>
		/// Counts per day, the first count that is no time of day.
		/// </summary>
		private const long _clTicksPerDay = 24L * 3600 * 1000 * _clTicksPerMs;

		private uint _uiValue;

		public CAttrVarValueTimeValue4(uint uiValue)
		{
			_uiValue = uiValue;
		}

		public CAttrVarValueTimeValue4(CAttrVarValueTimeValue4 src) : base(src)
		{
			_uiValue = src._uiValue;
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueTimeValue4(this);
		}

		#region Value

		/// <summary>
		/// The time as its count of 1/32 ms.
		/// </summary>
		public void GetValueParts(out long lValue)
		{
			lValue = _uiValue;
		}

		/// <summary>
		/// Sets the count of 1/32 ms as the device's own value (see SetValueAndFlags); false when it
		/// is no time of day.
		/// </summary>
		public bool SetValueParts(long lValue)
		{
			return SetValueAndFlags(lValue);
		}

		public TimeSpan TimeOfDay
		{
			get { return TimeSpan.FromTicks(_uiValue * TimeSpan.TicksPerMillisecond / _clTicksPerMs); }
		}

		public override int ByteSize
		{
			get { return 4; }
		}

		public override byte[] ByteArrayValue
		{
			get { return ConvertIntToByteArray(_uiValue, 4); }
			set
			{
				if (value != null && value.Length == 4)
				{
					_uiValue = (uint)ConvertByteArrayToInt(value);
				}
			}
		}

		public override string GetValueString()
		{
			TimeSpan ts = TimeOfDay;
			string sFormat = ts.Milliseconds != 0 ? @"hh\:mm\:ss\.fff" : @"hh\:mm\:ss";
			return ts.ToString(sFormat, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The count of 1/32 ms as uint.
		/// </summary>
		public override object GetValueAnyType()
		{
			return _uiValue;
		}

		protected override bool Handle_SetValue(object value)
		{
			long lTicks;
			if (value is byte[])
			{
				byte[] abValue = (byte[])value;
				if (abValue.Length != 4)
				{
					return false;
				}
				lTicks = (long)ConvertByteArrayToInt(abValue);
			}
			else if (value is TimeSpan)
			{
				lTicks = ToCount((TimeSpan)value);
			}
			else if (value is DateTime)
			{
				lTicks = ToCount(((DateTime)value).TimeOfDay);
			}
			else if (value is string)
			{
				TimeSpan ts;
				if (!TimeSpan.TryParse(((string)value).Trim(), CultureInfo.InvariantCulture, out ts))
				{
					return false;
				}
				lTicks = ToCount(ts);
			}
			else if (!CAttrVarValueInteger.TryGetInteger(value, out lTicks))
			{
				return false;
			}
			if (lTicks < 0 || lTicks >= _clTicksPerDay)
			{
				return false;
			}
			_uiValue = (uint)lTicks;
			return true;
		}

		private static long ToCount(TimeSpan ts)
		{
			return ts.Ticks * _clTicksPerMs / TimeSpan.TicksPerMillisecond;
		}

		#endregion
	}
}
