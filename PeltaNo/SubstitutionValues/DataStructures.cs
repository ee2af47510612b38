/*
 * Declares two int-backed enums with implicit values from zero: LoopCurrent through ErrorThreshold
 * and KeepLastValue through IndividualValue.
 */
namespace PeltaNo.SubstitutionValues
{
	#region SubValue Handling

	#region Value Container

	internal enum ValueContainerType : int
	{
		LoopCurrent,
		PV,
		SV,
		TV,
		QV,
		WarningThreshold,
		ErrorThreshold
	}

	internal enum VisibleSubstitutionValueOption : int
	{
		KeepLastValue,
		NaN1,
		NaN2,
		Upscale,
		Downscale,
		IndividualValue
	}
	#endregion


	#endregion
}
