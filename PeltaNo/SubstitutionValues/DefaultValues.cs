/*
 * Supplies defaults: a new user-defined substitution value of 0 on each call, and fixed warning
 * and error thresholds of 150 and 300.
 */
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
	internal abstract class DefaultValues
	{
		public static SubstitutionValueType CreateSubstitutionValue()
		{
			SubstitutionValueType substitutionValue = new SubstitutionValueType();
			substitutionValue.SubstitutionValueCode = SubstitutionValueCode.UserDefined;			
			substitutionValue.UserDefined = 0;
			return substitutionValue;
		}

		/// <summary>
		/// Default threshold warning value
		/// </summary>
		public static ushort ThresholdWarning
		{
			get { return 150; }
		}

		/// <summary>
		/// Default threshold error value
		/// </summary>
		public static ushort ThresholdError
		{
			get { return 300; }
		}
	}
}
