/*
 * Declares delegate signatures and internal interfaces that let other classes pass around
 * dataset-state, user-interface, observer-registration and value-writing operations without
 * depending on concrete classes. The interfaces cover button state handling, updating one grid
 * cell's appearance, and merging a value into an instrument list.
 */
using System;
using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.GenericUI.Framework.Observation;
using C1.Win.C1FlexGrid;
using PeltaNo.SubstitutionValues;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.Common
{
	#region Delegates

	public delegate void SetDatasetModifiedDelegate(bool modified);
	internal delegate void EnableDisableUserInterfaceDelegate(bool enable, bool datasetModified);
	public delegate bool AddObserverDelegate(string varname, enumSDKAccessType sdkAccessType, enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler);

	/// <summary>
	/// Unlike WriteValueDelegate, this hands back a CSdkAsyncStatus along with taking an
	/// EventHandler, so the caller gets an object to follow the started call.
	/// </summary>
	public delegate CSdkAsyncStatus ExecuteObjectDelegate(string strTLO, object oValue, EventHandler eventHandler);
	public delegate void WriteValueDelegate(string strTLO, object value);
	/// <summary>
	/// Returns a bool, so callers learn whether the write succeeded, which WriteValueDelegate never
	/// reports.
	/// </summary>
	public delegate bool WriteValueSyncronouslyDelegate(string strTLO, object value);

	#endregion

	#region StateMachine Interfaces
	internal interface IButtonState
	{
		void SetSdkAccessType(enumSDKAccessType sdkAccessType);

		void EnableDisableUserInterface(bool enable);

		void NotifyDatasetState(bool datasetModified);

		void SetPrivateDialogState(bool privateDialogEnabled);
	}
	#endregion

	#region Substitution Value Interfaces

	internal interface ITableCellAppearance
	{
		/// <summary>
		/// The cell is located by row index and column name, not by column index.
		/// </summary>
		void Update(C1FlexGrid table, int row, string colName);
	}


	internal interface IInstrumentListUpdater
	{
		bool UpdateInstrumentItemListWithNewValue(ValueContainer value, InstrumentItemList instrumentList);
	}

	#endregion
}
