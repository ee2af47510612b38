using System;
using System.Collections;

namespace DeviceDriver
{
	/// <summary>
	/// One job of the calculation queue; Execute runs on the queue's thread.
	/// </summary>
	public abstract class CAttrCalcQueueItem
	{
		public abstract void Execute();

		/// <summary>
		/// True when the value attribute is to be read from the device: it belongs to the online
		/// dataset, is not local and has a read command.
		/// </summary>
		protected static bool IsDeviceValue(CAttrVarValue value)
		{
			return value != null && value.OnOffline == Types.eOnOfflineIdx.Online && value.DataSet != null
				&& !value.IsLocal && value.GetReadCmd() != null;
		}
	}

	#region Observers

	/// <summary>
	/// Registers an observer. An online device value that was never read is read first, and
	/// the observer is told when the reply is in; otherwise it is told the current value at once.
	/// </summary>
	public class CAttrCalcQueueItemStartObserve : CAttrCalcQueueItem
	{
		private readonly int _iAttrId;
		private readonly CAttr _attr;
		private readonly Types.tObserverCallBack _observer;

		public CAttrCalcQueueItemStartObserve(int iAttrId, CAttr attr, Types.tObserverCallBack observer)
		{
			_iAttrId = iAttrId;
			_attr = attr;
			_observer = observer;
		}

		public override void Execute()
		{
			_attr.AddObserver(_observer);
			CAttrVarValue value = _attr as CAttrVarValue;
			if (IsDeviceValue(value) && !value.ReadDone)
			{
				value.DataSet.RefreshVariable(value.TloId);
			}
			else
			{
				_attr.Notify(_observer);
			}
		}
	}

	/// <summary>
	/// Removes an observer.
	/// </summary>
	public class CAttrCalcQueueItemStopObserve : CAttrCalcQueueItem
	{
		private readonly int _iAttrId;
		private readonly CAttr _attr;
		private readonly Types.tObserverCallBack _observer;

		public CAttrCalcQueueItemStopObserve(int iAttrId, CAttr attr, Types.tObserverCallBack observer)
		{
			_iAttrId = iAttrId;
			_attr = attr;
			_observer = observer;
		}

		public override void Execute()
		{
			_attr.RemoveObserver(_observer);
		}
	}

	/// <summary>
	/// Asks for the value again. An online device value is read again and the observer given
	/// (besides the registered ones) is told when the reply is in; any other attribute tells the
	/// observer given, or else all registered ones, at once.
	/// </summary>
	public class CAttrCalcQueueItemTriggerObserve : CAttrCalcQueueItem
	{
		private readonly int _iAttrId;
		private readonly CAttr _attr;
		private readonly Types.tObserverCallBack _observer;

		public CAttrCalcQueueItemTriggerObserve(int iAttrId, CAttr attr, Types.tObserverCallBack observer)
		{
			_iAttrId = iAttrId;
			_attr = attr;
			_observer = observer;
		}

		public override void Execute()
		{
			CAttrVarValue value = _attr as CAttrVarValue;
			CDataBase db = value != null && value.DataSet != null ? value.DataSet.Db : null;
			if (IsDeviceValue(value) && db != null)
			{
				Types.tSetValueCallBack callBack = null;
				if (_observer != null)
				{
					callBack = delegate (Types.IAttributeValueBase v, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
					{
						_attr.Notify(_observer);
					};
				}
				db.AddReadTransactionRequest(new CCmdQueueItem(db, value.GetReadCmd(), value, null, callBack));
			}
			else if (_observer != null)
			{
				_attr.Notify(_observer);
			}
			else
			{
				_attr.NotifyObservers();
			}
		}
	}

	#endregion

	#region Menu items

	/// <summary>
	/// Sets a value from a menu. The method object may take the value itself. Offline, the
	/// value is set and marked as edited. Online, it is set and written to the device unless the
	/// variable is local or has no write command; the callback then comes with the end of the
	/// write. A value that can't be taken is not written; the callback gets the current value.
	/// </summary>
	public class CAttrCalcQueueItemValueSet : CAttrCalcQueueItem
	{
		private readonly int _iAttrId;
		private readonly CAttr _attr;
		private readonly object _value;
		private readonly Types.tSetValueCallBack _callBack;
		private readonly CDataBase _db;

		public CAttrCalcQueueItemValueSet(int iAttrId, CAttr attr, object value, Types.tSetValueCallBack callBack, CDataBase db)
		{
			_iAttrId = iAttrId;
			_attr = attr;
			_value = value;
			_callBack = callBack;
			_db = db;
		}

		public override void Execute()
		{
			CAttrVarValue value = _attr as CAttrVarValue;
			if (value == null)
			{
				return;
			}
			if (_db.Method != null && _db.Method.StartValueExecution(_attr, _callBack, _value))
			{
				return;
			}
			bool bSet = (value.DataSet == null || value.DataSet.AcceptsValue(value, _value)) && value.SetValue(_value);
			if (value.OnOffline == Types.eOnOfflineIdx.Offline)
			{
				if (bSet)
				{
					value.SetEditFlag();
				}
				value.DoUpdate(_callBack);
				return;
			}
			CCmd cmd = bSet && !value.IsLocal ? value.GetWriteCmd() : null;
			if (cmd == null)
			{
				value.DoUpdate(_callBack);
				return;
			}
			value.WriteActiveInc();
			_db.AddWriteTransactionRequest(new CCmdQueueItem(_db, cmd, value, null, _callBack));
		}
	}

	/// <summary>
	/// Runs a method from a menu; an attribute that is not a method's execute attribute ends
	/// with an error.
	/// </summary>
	public class CAttrCalcQueueItemExecute : CAttrCalcQueueItem
	{
		private readonly int _iAttrId;
		private readonly CAttr _attr;
		private readonly Types.tMethodExecCallBack _callBack;
		private readonly CDataBase _db;

		public CAttrCalcQueueItemExecute(int iAttrId, CAttr attr, Types.tMethodExecCallBack callBack, CDataBase db)
		{
			_iAttrId = iAttrId;
			_attr = attr;
			_callBack = callBack;
			_db = db;
		}

		public override void Execute()
		{
			CAttrMethodExec exec = _attr as CAttrMethodExec;
			if (exec != null)
			{
				exec.Execute(_callBack);
			}
			else if (_callBack != null)
			{
				_callBack(Types.eMethodExecStatus.Error);
			}
		}
	}

	/// <summary>
	/// Tells the caller of a method how it ended.
	/// </summary>
	public class CAttrCalcQueueItemMethodEnd : CAttrCalcQueueItem
	{
		private readonly Types.tMethodExecCallBack _callBack;
		private readonly Types.eMethodExecStatus _enStatus;

		public CAttrCalcQueueItemMethodEnd(Types.tMethodExecCallBack callBack, Types.eMethodExecStatus status)
		{
			_callBack = callBack;
			_enStatus = status;
		}

		public override void Execute()
		{
			_callBack(_enStatus);
		}
	}

	/// <summary>
	/// Entering a menu's scope online reads the menu's device values once; the callback comes
	/// at once, and the observers are told as the replies come in.
	/// </summary>
	public class CAttrCalcQueueItemEnterScope : CAttrCalcQueueItem
	{
		private readonly short _shTloId;
		private readonly Types.eOnOfflineIdx _enOnOffline;
		private readonly Types.tChangeScopeCallback _callBack;
		private readonly CDataBase _db;

		public CAttrCalcQueueItemEnterScope(short shTloId, Types.eOnOfflineIdx onOffline, Types.tChangeScopeCallback callBack, CDataBase db)
		{
			_shTloId = shTloId;
			_enOnOffline = onOffline;
			_callBack = callBack;
			_db = db;
		}

		public override void Execute()
		{
			if (_enOnOffline == Types.eOnOfflineIdx.Online)
			{
				int iItemsAttrId = CDataBase.TLOAttrTypeId2AttrId(_shTloId, (short)enumTLO.menu_items);
				CAttrMenuItems items = _db.GetAttr(iItemsAttrId, Types.eOnOfflineIdx.Online) as CAttrMenuItems;
				if (items != null && items.Items != null)
				{
					foreach (short shItem in items.Items)
					{
						CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shItem);
						if (IsDeviceValue(value))
						{
							value.DataSet.RefreshVariable(shItem);
						}
					}
				}
			}
			if (_callBack != null)
			{
				_callBack(_shTloId, _enOnOffline);
			}
		}
	}

	/// <summary>
	/// Leaving a menu's scope needs no work; the callback confirms it.
	/// </summary>
	public class CAttrCalcQueueItemExitScope : CAttrCalcQueueItem
	{
		private readonly short _shTloId;
		private readonly Types.eOnOfflineIdx _enOnOffline;
		private readonly Types.tChangeScopeCallback _callBack;
		private readonly CDataBase _db;

		public CAttrCalcQueueItemExitScope(short shTloId, Types.eOnOfflineIdx onOffline, Types.tChangeScopeCallback callBack, CDataBase db)
		{
			_shTloId = shTloId;
			_enOnOffline = onOffline;
			_callBack = callBack;
			_db = db;
		}

		public override void Execute()
		{
			if (_callBack != null)
			{
				_callBack(_shTloId, _enOnOffline);
			}
		}
	}

	#endregion

	#region Transactions

	/// <summary>
	/// The end of a transaction: the database sorts the reply into the online variables and
	/// calls the item's callback; then the observers of the command's variables are told (also
	/// of a failure, through the communication error flag).
	/// A method's transaction on a variable outside the online dataset (an offline variable or a
	/// free value) also records the result in that variable, so that the method's callback
	/// sees it.
	/// </summary>
	public class CAttrCalcQueueItemResponse : CAttrCalcQueueItem
	{
		private readonly CCmdQueueItem _cqi;

		public CAttrCalcQueueItemResponse(CCmdQueueItem cqi)
		{
			_cqi = cqi;
		}

		public override void Execute()
		{
			CDataBase db = _cqi.Db;
			CCmd cmd = _cqi.Cmd;
			CAttrVarValue value = _cqi.AttrVarValue;
			bool bSucc = _cqi.Success;
			if (cmd == null)
			{
				if (value != null)
				{
					value.CommunicationDone(false, 0, _cqi.IsRead);
					value.DoUpdate(_cqi.CallBack);
				}
				return;
			}
			// A value the command does not carry itself (the offline copy a method passes, a bit
			// field of a carried variable) gets the result here.
			bool bCarried = value != null && value == db.GetAttrVarValue(Types.eOnOfflineIdx.Online, value.TloId)
				&& ((cmd.ReadVarIds != null && Array.IndexOf(cmd.ReadVarIds, value.TloId) >= 0)
					|| (cmd.WriteVarIds != null && Array.IndexOf(cmd.WriteVarIds, value.TloId) >= 0));
			if (value != null && (cmd.ReadVarIds != null || cmd.WriteVarIds != null) && !bCarried)
			{
				value.CommunicationDone(bSucc, _cqi.HartProtocol.ErrorCode, _cqi.IsRead);
			}
			db.SetResponseDataAndFlags(_cqi, true, bSucc);
			ShowResponseCodeMessage(db, cmd);

			ArrayList alTold = new ArrayList();
			NotifyObservers(db, cmd.ReadVarIds, alTold);
			NotifyObservers(db, cmd.WriteVarIds, alTold);
		}

		/// <summary>
		/// The SDK's own message of a method's transaction that the device refused: the text of
		/// the response code, shown once the method has handled the reply (in its callback,
		/// within SetResponseDataAndFlags) and unless the method suppressed it by clearing
		/// CurrentResponseCodeMessage.
		/// </summary>
		private void ShowResponseCodeMessage(CDataBase db, CCmd cmd)
		{
			string sMessage = db.CurrentResponseCodeMessage;
			if (!_cqi.IsMethodRequest || sMessage == null || _cqi.HartProtocol.CommError != 0
				|| cmd.GetResponseAction(_cqi.HartProtocol.ErrorCode) != CResponseCode.enResponseAction.Error)
			{
				return;
			}
			db.CurrentResponseCodeMessage = null;
			SDKTYPELIBLib.ISDKUserInteraction ui = db.SDKManager as SDKTYPELIBLib.ISDKUserInteraction;
			if (ui != null)
			{
				try
				{
					// The text of a code the command doesn't list names the code itself.
					string sText = cmd.GetResponseCode(_cqi.HartProtocol.ErrorCode) == null ? sMessage : sMessage + " (response code " + _cqi.HartProtocol.ErrorCode + ")";
					ui.MessageBox(db.ModuleID, sText, SDKTYPELIBLib.enumSDKMessageBoxTypes.enSDKMessageBoxError,
						SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOk, SDKTYPELIBLib.enumSDKMessageBoxButton.enSDKMessageBoxButtonOk);
				}
				catch (Exception)
				{
				}
			}
		}

		private static void NotifyObservers(CDataBase db, short[] ashTloIds, ArrayList alTold)
		{
			if (ashTloIds == null)
			{
				return;
			}
			foreach (short shTloId in ashTloIds)
			{
				CAttrVarValue value = db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId);
				if (value != null && !alTold.Contains(value))
				{
					alTold.Add(value);
					value.NotifyObservers();
				}
			}
		}
	}

	#endregion
}
