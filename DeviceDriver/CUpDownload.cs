using System;
using System.Collections;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// One upload from or download to the device. The commands go through the command queue one
	/// at a time, and the caller's thread waits for their replies, showing the progress. The wait
	/// ends when every reply is in, when the user cancels, or when the device goes offline; then
	/// no further command is sent. Failures are reported to the user in a message box.
	/// </summary>
	public class CUpDownload
	{
		/// <summary>
		/// Longest wait between two progress updates, in milliseconds.
		/// </summary>
		private const int _ciWaitMs = 200;

		#region Members
		private readonly CDataBase _db;
		private readonly object _oLock = new object();
		private int _iPending = 0;
		private readonly Queue _qToSend = new Queue();
		private bool _bWrite = false;
		private readonly ArrayList _alFailedCmds = new ArrayList();
		private bool _bCancelled = false;
		private bool _bDeviceOffline = false;
		#endregion

		public CUpDownload(CDataBase db)
		{
			_db = db;
		}

		#region Upload

		/// <summary>
		/// Reads every online variable that is not local and has a read command without request
		/// data (a read that can't change the device), one transaction per command. With
		/// bCopyToOffline the values read are then copied into the offline dataset.
		/// Returns true when every command succeeded.
		/// </summary>
		public bool PerformUploadFromDevice(bool bCopyToOffline, bool bDeviceOnline)
		{
			if (!bDeviceOnline || _db.CommServer == null || CAttrCalcQueue.OnQueueThread)
			{
				return false;
			}
			ArrayList alCmds = new ArrayList();
			ArrayList alValues = new ArrayList();
			for (short shTloId = 1; shTloId < _db.Count; shTloId++)
			{
				CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId);
				if (value == null || value.IsLocal)
				{
					continue;
				}
				CCmd cmd = value.GetReadCmd();
				if (cmd != null && !cmd.HasRequestData)
				{
					alValues.Add(value);
					if (!alCmds.Contains(cmd))
					{
						alCmds.Add(cmd);
					}
				}
			}

			ArrayList alFailedCmds = new ArrayList();
			bool bDone = Transfer(alCmds, false, CLabel._cstrProgressUpload, alFailedCmds);
			if (bDone && bCopyToOffline)
			{
				foreach (CAttrVarValue value in alValues)
				{
					if (!alFailedCmds.Contains(value.GetReadCmd()))
					{
						CopyValue(value, _db.GetAttrVarValue(Types.eOnOfflineIdx.Offline, value.TloId));
					}
				}
			}
			bool bRet = bDone && alFailedCmds.Count == 0;
			if (!bRet && !_bCancelled)
			{
				UserMessage(CLabel._cstrUploadFailed);
			}
			return bRet;
		}

		#endregion

		#region Download

		/// <summary>
		/// Writes every offline value that is stored in the data set, edited (not yet written) and
		/// has a write command, one transaction per command. The command's request variables are
		/// first copied from the offline into the online dataset, which the request is built from.
		/// A successful write clears the edit flags of the offline values.
		/// Returns true when every command succeeded.
		/// </summary>
		public bool PerformDownloadToDevice(bool bDeviceOnline)
		{
			if (!bDeviceOnline || _db.CommServer == null || CAttrCalcQueue.OnQueueThread)
			{
				return false;
			}
			ArrayList alCmds = new ArrayList();
			for (short shTloId = 1; shTloId < _db.Count; shTloId++)
			{
				CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.Offline, shTloId);
				if (value == null || value.IsLocal || !value.IsPersistent || !value.IsEdited)
				{
					continue;
				}
				CCmd cmd = value.GetWriteCmd();
				if (cmd != null && !alCmds.Contains(cmd))
				{
					alCmds.Add(cmd);
				}
			}
			foreach (CCmd cmd in alCmds)
			{
				foreach (short shTloId in cmd.WriteVarIds)
				{
					CopyValue(_db.GetAttrVarValue(Types.eOnOfflineIdx.Offline, shTloId), _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId));
				}
			}

			ArrayList alFailedCmds = new ArrayList();
			bool bDone = Transfer(alCmds, true, CLabel._cstrProgressDownload, alFailedCmds);
			foreach (CCmd cmd in alCmds)
			{
				if (bDone && !alFailedCmds.Contains(cmd))
				{
					foreach (short shTloId in cmd.WriteVarIds)
					{
						CAttrVarValue offline = _db.GetAttrVarValue(Types.eOnOfflineIdx.Offline, shTloId);
						if (offline != null)
						{
							offline.ResetEditFlags();
							offline.CallUpdate();
						}
					}
				}
			}
			bool bRet = bDone && alFailedCmds.Count == 0;
			if (!bRet && !_bCancelled)
			{
				UserMessage(CLabel._cstrDownloadFailed);
			}
			return bRet;
		}

		#endregion

		#region Cancel & connection

		/// <summary>
		/// Stops the transfer: no further command is sent, the wait ends, and the transfer ends as
		/// not successful.
		/// </summary>
		public void CancelUpDownload()
		{
			lock (_oLock)
			{
				_bCancelled = true;
				Monitor.PulseAll(_oLock);
			}
		}

		public void DeviceIsOnline()
		{
			lock (_oLock)
			{
				_bDeviceOffline = false;
			}
		}

		/// <summary>
		/// The device went offline: the replies won't come, the transfer fails.
		/// </summary>
		public void DeviceIsOffline()
		{
			lock (_oLock)
			{
				_bDeviceOffline = true;
				Monitor.PulseAll(_oLock);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Sends one transaction per command, each after the reply of the one before, and waits
		/// for the replies; the commands that failed are added to alFailedCmds. Returns false when
		/// the wait was ended by a cancel or by the device going offline.
		/// </summary>
		private bool Transfer(ArrayList alCmds, bool bWrite, string sProgressText, ArrayList alFailedCmds)
		{
			// Each reply is reported through the value callback of the command's first variable;
			// a command none of whose variables exists online fails at once.
			ArrayList alItems = new ArrayList();
			foreach (CCmd cmd in alCmds)
			{
				CAttrVarValue value = null;
				foreach (short shTloId in bWrite ? cmd.WriteVarIds : cmd.ReadVarIds)
				{
					value = value ?? _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId);
				}
				if (value == null)
				{
					alFailedCmds.Add(cmd);
					continue;
				}
				CCmdQueueItem item = null;
				Types.tSetValueCallBack callBack = delegate (Types.IAttributeValueBase v, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
				{
					TransactionDone(item);
				};
				item = new CCmdQueueItem(_db, cmd, value, null, callBack);
				alItems.Add(item);
			}

			CProgress progress = _db.SDKManager is ISDKUserInteraction ? new CProgress(_db) : null;
			if (progress != null)
			{
				progress.Start(sProgressText);
				progress.RangeStart(0, CProgress._ciPercent, Math.Max(alItems.Count, 1));
			}
			lock (_oLock)
			{
				_iPending = alItems.Count;
				_bWrite = bWrite;
				foreach (CCmdQueueItem item in alItems)
				{
					_qToSend.Enqueue(item);
				}
			}
			SendNext();

			bool bDone;
			while (true)
			{
				int iPending;
				lock (_oLock)
				{
					if (_iPending > 0 && !_bCancelled && !_bDeviceOffline)
					{
						Monitor.Wait(_oLock, _ciWaitMs);
					}
					iPending = _iPending;
					bDone = !_bCancelled && !_bDeviceOffline;
				}
				if (progress != null)
				{
					progress.RangePosition(alItems.Count - iPending);
				}
				if (iPending == 0 || !bDone)
				{
					break;
				}
			}
			if (progress != null)
			{
				progress.Stop();
			}
			lock (_oLock)
			{
				alFailedCmds.AddRange(_alFailedCmds);
			}
			return bDone;
		}

		/// <summary>
		/// Callback of a finished transaction (on the calculation queue's thread).
		/// </summary>
		private void TransactionDone(CCmdQueueItem item)
		{
			lock (_oLock)
			{
				if (item != null && !item.Success)
				{
					_alFailedCmds.Add(item.Cmd);
				}
				_iPending--;
				Monitor.PulseAll(_oLock);
			}
			SendNext();
		}

		/// <summary>
		/// Queues the next transaction, unless the transfer was cancelled or the device is offline.
		/// A write counts as under way in its online request variables until its reply.
		/// </summary>
		private void SendNext()
		{
			CCmdQueueItem item;
			lock (_oLock)
			{
				if (_bCancelled || _bDeviceOffline || _qToSend.Count == 0)
				{
					return;
				}
				item = (CCmdQueueItem)_qToSend.Dequeue();
			}
			if (_bWrite)
			{
				foreach (short shTloId in item.Cmd.WriteVarIds)
				{
					CAttrVarValue online = _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId);
					if (online != null)
					{
						online.WriteActiveInc();
					}
				}
				_db.AddWriteTransactionRequest(item);
			}
			else
			{
				_db.AddReadTransactionRequest(item);
			}
		}

		/// <summary>
		/// Copies a value into the other dataset as the device's own (edit and error flags
		/// cleared).
		/// </summary>
		private static void CopyValue(CAttrVarValue src, CAttrVarValue dst)
		{
			if (src == null || dst == null || src == dst)
			{
				return;
			}
			if (!dst.SetValueAndFlags(src.GetValueAnyType()) && !dst.Constant)
			{
				dst.ByteArrayValue = src.ByteArrayValue;
				dst.CallUpdate();
			}
		}

		/// <summary>
		/// Shows an error message through the SDK manager, when it offers user interaction.
		/// </summary>
		private void UserMessage(string sText)
		{
			ISDKUserInteraction ui = _db.SDKManager as ISDKUserInteraction;
			if (ui == null)
			{
				return;
			}
			try
			{
				ui.MessageBox(_db.ModuleID, CAttrVarLabel.LangText(sText, _db.LanguageId), enumSDKMessageBoxTypes.enSDKMessageBoxError,
					enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOk, enumSDKMessageBoxButton.enSDKMessageBoxButtonOk);
			}
			catch (Exception)
			{
			}
		}

		#endregion
	}
}
