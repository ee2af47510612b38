/*
 * Base user control for device-parameter menu elements, built on CModuleControl. The IMenuElement
 * Initialize overloads chain from the most arguments to the fewest: parse the init string, store
 * the parent menu name, create the observer cache, subscribe to lock-GUI and connection events,
 * observe the user-level variable, then call OnInitialized. Writes go through ExecuteObject, which
 * wraps the execute call in start/enter and exit menu calls; the synchronous variant blocks on an
 * AutoResetEvent that the completion callback signals. Resizing stretches the control to its
 * grandparent's client area and raises DeviceParameterLayoutChanged. Static helpers pick one
 * language out of pipe-separated multi-language text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.RuntimeLayer;
using ZenbeFen.GenericUI.Framework.SdkLayer;

using SDKTYPELIBLib;

namespace PeltaNo
{
	public class ctrlCustomBase : CModuleControl, IMenuElement, ICustomControlLayout
	{
		public event DeviceParameterLayoutChangedEventHandler DeviceParameterLayoutChanged;

		private PeltaNo.Common.AutoRefreshController _autoRefreshController;

		/// <summary>
		/// Name of the SDK variable whose value is read into _iUserLevel; a level of
		/// _ciUserLevelWrite (3) or higher permits writing.
		/// </summary>
		public const string _cstrUserRoleVariable = "__DDC__FDTUserLevel";
		internal const int _ciUserLevelWrite = 3;
		internal const string _csLangIdDefault = "en";
		internal const string _csLangIdSeparator = "|";

		internal const int _ciGatewayChannel = 251;
		protected const int _ciGatewayIoCard = 251;

		private string _strEditDisplayName = string.Empty;
		private int _iHandlingByEditDisplay = 0;
		private string _strParentMenuName = string.Empty;
		
		private bool _modified;
		/// <summary>
		/// Starts at the write level, so writing is allowed until the user-level observer reports a
		/// value.
		/// </summary>
		protected int _iUserLevel = _ciUserLevelWrite;
		/// <summary>
		/// Filled only by the four-argument Initialize; it stays null if a shorter overload is
		/// called directly, and GetInitParameter then returns null.
		/// </summary>
		private Hashtable _htInitStringItems = null;
		private CDeviceParameterLayoutInfo _LayoutInfo = null;
		/// <summary>
		/// Null before Initialize and after Release; AddObserver returns false while it is null.
		/// </summary>
		private CObserverCollection _ObserversCache = null;
		/// <summary>
		/// Ensures the grandparent SizeChanged handler is attached only once, although OnResize
		/// runs many times.
		/// </summary>
		private bool _bHasParentParentSizeEvent = false;

		/// <summary>
		/// Zero means no minimum; SetMinSize sets both bounds.
		/// </summary>
		private int m_MinWidth = 0;
		private int m_MinHeight = 0;

		private IContainer components = null;
		protected bool m_GuiLocked = false;
		/// <summary>
		/// Set when a non-connected state arrives in write mode, so that the next connected state
		/// calls OnReconnect.
		/// </summary>
		private bool _disconnectedAfterConnect;
		private bool _connected;
		/// <summary>
		/// Created signaled, but WriteValueSyncronously resets it before each write.
		/// </summary>
		private AutoResetEvent _statusUpdate = new AutoResetEvent(true);

		public ctrlCustomBase()
		{
			InitializeComponent();
			_LayoutInfo = new CDeviceParameterLayoutInfo(this);
		}

		#region Dis- & Constructor

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if( _autoRefreshController != null )
				{
					_autoRefreshController.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Undoes what the two-argument Initialize subscribed, disposes observers that implement
		/// IDisposable, and drops the cache. ReleaseComponents runs only when the cache exists.
		/// </summary>
		protected override void Release(bool disposing)
		{
			if (disposing)
			{
				IViewContainer container = ViewContainer;
				if (container != null)
				{
					container.RemoveLockGuiChangedEventHandler(new SdkModuleLockGuiChangedEventHandler(LockGuiChangedEvent));
					container.RemoveConnectionStatusChangedEventHandler(new SdkModuleConnectionStatusChangedEventHandler(ConnectionStatusChangedEvent));
				}
				if (_ObserversCache != null)
				{
					foreach (IObserver observer in _ObserversCache)
					{
						if (observer is IDisposable)
							((IDisposable)observer).Dispose();
					}
					_ObserversCache.Clear();
					ReleaseComponents(components);
				}
			}
			// Cleared even when not disposing, so later AddObserver calls return false.
			_ObserversCache = null;
			base.Release(disposing);
		}

		private void InitializeComponent()
		{
			//
			// ctrlCustomBase
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ctrlCustomBase";
			this.Size = new System.Drawing.Size(352, 160);

		}

		#endregion

		#region Layout events

		private void OnLayoutChanged()
		{
            if (DeviceParameterLayoutChanged != null)
                DeviceParameterLayoutChanged(this, CDeviceParameterLayoutChangedEventArgs.Empty);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (!DesignMode)
			{
				// Without a grandparent, the size is left alone, but the layout event below is
				// still raised.
				if (Parent != null && Parent.Parent != null)
				{
					// adjust to parent's parent size (=dialog size via designer size)
					int iNewWidth = Parent.Parent.ClientSize.Width - Left;
					// Example: grandparent client area 600x400, Left 10, Top 20 gives 590x380;
					// with m_MinWidth 700 the width becomes 700.
					int iNewHeight = Parent.Parent.ClientSize.Height - Top;

					if ( m_MinWidth>0 && iNewWidth<=m_MinWidth )
						iNewWidth=m_MinWidth;

					if ( m_MinHeight>0 && iNewHeight<=m_MinHeight )
						iNewHeight=m_MinHeight;

					// Setting Size can raise Resize again, but that second pass computes the same
					// size.
					Size = new Size(iNewWidth, iNewHeight);
					if (!_bHasParentParentSizeEvent)
					{
						_bHasParentParentSizeEvent = true;
						Parent.Parent.SizeChanged += new EventHandler(ParentParentSizeChanged);
					}
				}

				OnLayoutChanged();
			}
		}

		private void ParentParentSizeChanged(object sender, EventArgs e)
		{
			// The grandparent outlives this control's handlers, so resizes after disposal or
			// release are ignored.
			if(!IsDisposed && !Disposing && !Released)
				OnResize(null);
		}

		#endregion

		#region Locale

		protected string LocalizeText(object multiLanguageText)
		{
			// multiLanguageText must not be null, and ViewContainer must be set, or this throws.
			return LangText(multiLanguageText.ToString(), this.ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
		}

		#endregion

		#region Properties

		protected bool UserLevelAllowsWriting
		{
			get { return (_iUserLevel >= _ciUserLevelWrite); }
		}

		protected bool UserLevelWrite
		{
			get { return UserLevelAllowsWriting; }
		}

		protected bool DatasetModified
		{
			get { return _modified; }
			set { 
                _modified = value;
			}
		}

		#endregion

		#region Observers

		protected bool AddObserver(string varname, enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler)
		{
			return AddObserver(varname, this.SdkAccessType, attrtype, handler);
		}

		/// <summary>
		/// Returns false before Initialize or after Release. In that case nothing is registered and
		/// the handler never fires.
		/// </summary>
		protected bool AddObserver(string varname, enumSDKAccessType accesstype, enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler)
		{
			bool returnCode = false;
			if (_ObserversCache != null)
			{
				_ObserversCache.Add(this.ViewContainer.ObserverManager.GetObserver(accesstype, varname, attrtype, handler));
				returnCode = true;
			}
			return returnCode;
		}

		#endregion

		#region WriteValue

		/// <summary>
		/// Returns null without calling the SDK when there is no container or SDK manager. The
		/// returned status belongs to the execute step alone; the enter/exit calls all use
		/// _strParentMenuName from Initialize.
		/// </summary>
		protected CSdkAsyncStatus ExecuteObject(string strTLO, object oValue, EventHandler eventHandler)
		{
			CSdkAsyncStatus returnStatus = null;
			IViewContainer container = this.ViewContainer;
			ISDKManager sdkManager = null;
			enumSDKAccessType accessType = (enumSDKAccessType)(-1);

			if (container != null)
			{
				sdkManager = container.SDKManager;
				accessType = container.SdkAccessType;
			}

			if (sdkManager != null)
			{
				CSdkAsyncStatusHelper.StartMenu(sdkManager, accessType, _strParentMenuName, null, null, this);
				CSdkAsyncStatusHelper.EnterMenuObject(sdkManager, accessType, strTLO, _strParentMenuName, null, this);
				returnStatus = CSdkAsyncStatusHelper.ExecuteMenuObject(sdkManager, accessType, strTLO, _strParentMenuName, oValue, eventHandler, this);
				CSdkAsyncStatusHelper.ExitMenuObject(sdkManager, accessType, strTLO, _strParentMenuName, null, this);
				CSdkAsyncStatusHelper.ExitMenu(sdkManager, accessType, _strParentMenuName, null, null, this);

			}
			return returnStatus;
		}


		protected void WriteValue(string strTLO, object value)
		{
			ExecuteObject(strTLO, value, null);
		}


		/// <summary>
		/// Wait to finish a write operation/Execute
		/// </summary>
		/// <param name="strTLO">Tlo name</param>
		/// <param name="value">value to write</param>
		/// <returns>true as soon the operation has been accomplished, otherwise false if an error occured preparing the sync writing</returns>
		protected bool WriteValueSyncronously(string strTLO, object value)
		{
			// Clears any leftover signal so that a previous write's completion cannot end the
			// first wait.
			_statusUpdate.Reset();
			EventHandler eventHandler = new EventHandler(WriteCompleted);
			CSdkAsyncStatus writeAsyncStatus = ExecuteObject(strTLO, value, eventHandler);
			if (writeAsyncStatus == null)
				return false;
			// Rechecks the status after each completion signal. If the callback fires between the
			// check and WaitOne, the event stays set, so the wake-up is not lost.
			while (writeAsyncStatus.Status != enumSDKAsyncStatus.SDK_as_Succeeded
				&& writeAsyncStatus.Status != enumSDKAsyncStatus.SDK_as_Failed
				&& writeAsyncStatus.Status != enumSDKAsyncStatus.SDK_as_NotStarted)
			{
				_statusUpdate.WaitOne();
			}
			bool success = false;
			// Completion, not success, is reported: Failed also yields true. Only a null status or
			// NotStarted yields false.
			if (writeAsyncStatus.Status == enumSDKAsyncStatus.SDK_as_Succeeded
				|| writeAsyncStatus.Status == enumSDKAsyncStatus.SDK_as_Failed)
			{
				success = true;
			}
			
			return success;
		}

		private void WriteCompleted(object sender, EventArgs args)
		{
			_statusUpdate.Set();
		}

		#endregion

		#region Layout stuff

		protected void SetMinSize(int width, int height)
		{
			m_MinWidth = width;
			m_MinHeight = height;
		}

		#endregion

		#region IMenuElement

		string IMenuElement.EditDisplayName
		{
			get { return _strEditDisplayName; }
			set { _strEditDisplayName = value; }
		}

		int IMenuElement.HandlingByEditDisplay
		{
			get { return _iHandlingByEditDisplay; }
			set { _iHandlingByEditDisplay = value; }
		}

		/// <summary>
		/// Outer entry of the chain; a null initString makes ParseInitString throw.
		/// </summary>
		void IMenuElement.Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName, string initString)
		{
			ParseInitString(initString, out _htInitStringItems);
			((IMenuElement)this).Initialize(viewContainer, parameterName, parentMenuName);
		}

		void IMenuElement.Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName)
		{
			_strParentMenuName = parentMenuName;
			((IMenuElement)this).Initialize(viewContainer, parameterName);
		}

		void IMenuElement.Initialize(IViewContainer viewContainer, string parameterName)
		{
			Initialize(viewContainer);
			// Must exist before the AddObserver call below, or the user-level observer would not
			// be registered.
			_ObserversCache = new CObserverCollection();

			viewContainer.AddLockGuiChangedEventHandler(new SdkModuleLockGuiChangedEventHandler(LockGuiChangedEvent));
			viewContainer.AddConnectionStatusChangedEventHandler(new SdkModuleConnectionStatusChangedEventHandler(ConnectionStatusChangedEvent));

            // Always read access, independent of the control's own SdkAccessType.
            AddObserver(_cstrUserRoleVariable, enumSDKAccessType.SDK_read, enumSDKStdAttributeObserver.SDK_value, new ObserverValueChangedEventHandler(OnUserLevel));

			OnInitialized();
		}

		void ICustomControlLayout.PerformElementsLayout()
		{
		}

		CDeviceParameterLayoutInfo ICustomControlLayout.LayoutInfo
		{
			get { return _LayoutInfo; }
		}

		private void LockGuiChangedEvent(object oSender, CSdkModuleLockGuiChangedEventArgs eventArgs)
		{
			OnLockGuiChanged(eventArgs.GuiLocked);
		}

		private void ConnectionStatusChangedEvent(object oSender, CSdkModuleConnectionStatusChangedEventArgs eventArgs)
		{
			OnConnectionStateChanged(eventArgs.NewConnectionStatus);
		}

		private void OnUserLevel(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Convert.ToInt32 turns a null value into 0, which revokes write permission. A
			// non-numeric string throws FormatException.
			_iUserLevel = System.Convert.ToInt32(e.NewValue);
			OnUserLevelUpdate();
		}

		#endregion

		#region Member Methods

		protected virtual void OnUserLevelUpdate()
		{

		}

		/// <summary>
		/// automisation-stuff; created ontop of system initialization may be comm. opened or not...!
		/// </summary>
		protected virtual void OnInitialized()
		{
		}

		#endregion

		#region Auto Refresh

		/// <summary>
		/// The controller receives this control's AddObserver, notification and permission
		/// callbacks, and Dispose disposes it.
		/// </summary>
		protected void InitializeAutoRefresh( IContainer components )
		{
			_autoRefreshController = new PeltaNo.Common.AutoRefreshController(
				components,
				new PeltaNo.Common.AddObserverDelegate(AddObserver),
				new PeltaNo.Common.AutoRefreshController.AutoRefreshNotificationDelegate(AutoRefreshNotification),
				new PeltaNo.Common.AutoRefreshController.CanExecuteAutoRefreshDelegate(CanExecuteAutoRefresh)
				);
		}

		protected virtual bool CanExecuteAutoRefresh()
		{
			bool isConnected = true;

			// Auto refresh runs only with no unsaved edits, an unlocked GUI, write access and a
			// connection reported as connected. _connected stays false until a connected state
			// arrives in write mode.
			bool returnValue =
				DatasetModified == false &&
				m_GuiLocked == false &&
				ViewContainer.SdkAccessType == enumSDKAccessType.SDK_write &&
				_connected == isConnected;
			return returnValue;
		}

		protected virtual void AutoRefreshNotification()
		{
		}

		#endregion

		#region Device Management Notification

		protected virtual void OnLockGuiChanged(bool locked)
		{
		}

		protected virtual void OnReconnect()
		{
		}

		/// <summary>
		/// Only write-access views track the connection. The first connect does not call
		/// OnReconnect; every connect after a non-connected state does.
		/// </summary>
		protected virtual void OnConnectionStateChanged( enumSDKConnectionState state )
		{
			if (ViewContainer.SdkAccessType == enumSDKAccessType.SDK_write)
			{
				if (state == enumSDKConnectionState.SDK_cos_Connected)
				{
					if (_disconnectedAfterConnect)
					{
						_disconnectedAfterConnect = false;
						OnReconnect();
					}
					_connected = true;

				}
				else
				{
					_disconnectedAfterConnect = true;
					_connected = false;
				}
			}
		}

		#endregion

		#region Support functions

		protected bool PrivateDialogEnabled()
		{
			bool returnValue = true;
			// Enabled unless the SDK manager implements ISDKUserInteraction and reports false; no
			// container also means enabled.
			if (ViewContainer != null && ViewContainer.SDKManager is ISDKUserInteraction && !(ViewContainer.SDKManager as ISDKUserInteraction).PrivateDialogEnabled())
			{
				returnValue = false;
			}
			return returnValue;
		}

		#endregion

		#region Language Handling - GUI

		/// <summary>
		/// Fallback order: the requested language, then "en", then the leading segment. Example
		/// "x|de|Haus|en|house": "de" gives "Haus", "fr" falls back to "house", and with neither
		/// tag "x" comes from index 0.
		/// </summary>
		internal static string LangText(string sText, string sLang)
		{
			if (sText == null)
				sText = string.Empty;
			if (sLang == null)
				sLang = string.Empty;

			string rs = GetLangText(sText, sLang);
			if (rs == string.Empty)
			{
				rs = GetLangText(sText, _csLangIdDefault);
				if (rs == string.Empty)
					rs = GetLangTextFrom(sText, 0);
			}
			return rs;
		}

		private static string GetLangText(string sText, string sLang)
		{
			// sText = from SDK-Semantic - Format-Number 4
			//  'sText = e.g. concrete|1031|concrete|frisch'
			// sLang = language id e.g. '1031' for GER-TYPE (a LCID!)

			if (sText == null)
				sText = string.Empty;
			if (sLang == null)
				sLang = string.Empty;

			string rs = string.Empty;

			// Matching the id between separators keeps "de" from matching inside words or other
			// ids.
			sLang = _csLangIdSeparator + sLang + _csLangIdSeparator;

			int iPos = sText.IndexOf(sLang);
			if (iPos >= 0)
			{
				rs = GetLangTextFrom(sText, iPos + sLang.Length);
			}
			return rs;

		}

		/// <summary>
		/// Returns the index of the first single "|" at or after iPos, skipping doubled "||"
		/// escapes, or the length when none is found. Example "a||b|c" from 1: the pair at 1 is
		/// skipped, and 4 is returned.
		/// </summary>
		private static int FindSeparatorPos(string sText, int iPos)
		{
			bool bDone = true;
			while (bDone && iPos < sText.Length)
			{
				int i = sText.IndexOf(_csLangIdSeparator, iPos);
				if (i < 0)
				{
					bDone = false;
					iPos = sText.Length;
				}
				else
				{
					iPos = i;
					if ((i + 1 < sText.Length) && (sText.Substring(i + 1, 1) == _csLangIdSeparator))
						iPos = iPos + 2;
					else
						bDone = false;
				}
			}
			// The loop can also end by stepping past a trailing "||"; then the end of the text is
			// the boundary.
			if (bDone)
				iPos = sText.Length;
			return iPos;
		}

		private static string GetLangTextFrom(string sText, int idx)
		{
			if (sText == null)
				sText = string.Empty;
			// The search starts one character after idx, so a separator right at idx does not end
			// the segment.
			int iPosEnd = FindSeparatorPos(sText, idx + 1);
			string rs = sText.Substring(idx, iPosEnd - idx);
			// Unescapes doubled separators into a literal "|".
			rs = rs.Replace(_csLangIdSeparator + _csLangIdSeparator, _csLangIdSeparator);
			return rs;
		}

		#endregion

		#region Init-String

		internal string GetInitParameter(string strParameter)
		{
			string strResult = null;

			// Keys are stored in upper case by ParseInitString, so lookup is case-insensitive. A
			// null name throws.
			strParameter = strParameter.ToUpper();

			if (_htInitStringItems != null && _htInitStringItems.Contains(strParameter))
			{
				strResult = (string)_htInitStringItems[strParameter];
			}

			return strResult;
		}

		internal void ParseInitString(string strParse, out Hashtable htInitStringItems)
		{
			ArrayList ar = null;
			ParseInitString(strParse, out htInitStringItems, ref ar);
		}

		/// <summary>
		/// Parses "NAME=value|NAME2=value2", where "||" in a value stands for a literal "|".
		/// Example "Min=1|Text=a||b" yields MIN="1" and TEXT="a|b". An empty string yields an empty
		/// table.
		/// </summary>
		internal void ParseInitString(string strParse, out Hashtable htInitStringItems, ref ArrayList arItems)
		{
			htInitStringItems = null;
			htInitStringItems = new Hashtable();

			do
			{
				int iPos;
				int iVal;

				int iSep = strParse.IndexOf('=');

				// A segment with no "=", or with "=" first, ends parsing and drops the rest of the
				// string.
				if (iSep > 0)
				{
					string strName = strParse.Substring(0, iSep);
					string strVal;

					bool bDone = false;

					iVal = iSep;
					do
					{
						iPos = strParse.IndexOf('|', iVal);

						// Each doubled pipe is collapsed in place, and the search resumes after
						// it, until a single pipe or none is found.
						if (strParse.Length >= iPos + 2 && strParse[iPos + 1] == '|')
						{
							strParse = strParse.Remove(iPos + 1, 1);
							iVal = iPos + 1;
						}
						else
							bDone = true;
					} while (!bDone);

					// With no terminating pipe, the value runs to the end and parsing stops.
					if (iPos > 0)
					{
						strVal = strParse.Substring(iSep + 1, iPos - iSep - 1);
						strParse = strParse.Substring(iPos + 1);
					}
					else
					{
						strVal = strParse.Substring(iSep + 1);
						strParse = string.Empty;

					}

					strName = strName.ToUpper();

					// Hashtable.Add throws on a repeated name, with case ignored after
					// uppercasing.
					htInitStringItems.Add(strName, strVal);
					// Records names in their original order when the caller supplies a list; the
					// two-argument overload passes null.
					if (arItems != null)
						arItems.Add(strName);
				}
				else
				{
					strParse = string.Empty;
				}
			} while (strParse.Length > 0);
		}

		#endregion
	}
}
