namespace PeltaNo.Common
{
	/// <summary>
	/// Set the dataset modification state
	/// </summary>
	/// <param name="modified">Set to true if dataset was modified</param>
	
	public delegate void SetDatasetModifiedDelegate(bool modified);
}
