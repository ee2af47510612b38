namespace DeviceDriver
{
	/// <summary>
	/// Comparison of a condition between the values of two variables, or between a variable's
	/// value and a list of values (equal: the value is one of them; unequal: it is none of them).
	/// </summary>
	public enum enumValueComparison
	{
		enEqual,
		enUnequal
	}
}
