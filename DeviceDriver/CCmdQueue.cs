using System;
using System.Collections;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// The queue of HART transactions of one driver instance. A worker thread sends the
	/// requests one at a time through the database's comm server and hands each finished
	/// transaction back to the database (AddResponseData), which sorts the reply into the
	/// variables on its calculation queue.
	/// Read and write requests are sent in the order they came; a read that is already waiting
	/// for the same command is not queued twice. While a method runs (MethodActivate), only the
	/// method's requests are sent and the others wait. While the device is offline nothing is
	/// sent: every request ends as a communication error.
	/// </summary>
	public class CCmdQueue
	{
		#region Members
		private readonly object _oLock = new object();
		private readonly ArrayList _alRequests = new ArrayList();
		private readonly ArrayList _alMethodRequests = new ArrayList();
		private Thread _thread = null;
		private bool _bStop = false;
		private bool _bMethodActive = false;
		private bool _bOnline = false;
		#endregion

		public CCmdQueue()
		{
		}

		#region Start & stop

		public void Start()
		{
			lock (_oLock)
			{
				if (_thread != null)
				{
					return;
				}
				_bStop = false;
				_thread = new Thread(new ThreadStart(Run));
				_thread.Name = "DeviceDriver command queue";
				_thread.IsBackground = true;
			}
			_thread.Start();
		}

		/// <summary>
		/// Ends the worker after the transaction it is sending; requests still waiting are
		/// dropped.
		/// </summary>
		public void Stop()
		{
			Thread thread;
			lock (_oLock)
			{
				thread = _thread;
				_thread = null;
				_bStop = true;
				_alRequests.Clear();
				_alMethodRequests.Clear();
				Monitor.PulseAll(_oLock);
			}
			if (thread != null && thread != Thread.CurrentThread)
			{
				thread.Join();
			}
		}

		#endregion

		#region Requests

		/// <summary>
		/// Queues a read. Without a callback, a read of the same command that is still waiting
		/// serves for this one too.
		/// </summary>
		public void AddReadRequest(CCmdQueueItem item)
		{
			if (item == null || item.Cmd == null)
			{
				return;
			}
			item.IsRead = true;
			lock (_oLock)
			{
				if (item.CallBack == null && item.Cmd.ReadVarIds != null)
				{
					foreach (CCmdQueueItem waiting in _alRequests)
					{
						if (waiting.IsRead && waiting.Cmd == item.Cmd)
						{
							return;
						}
					}
				}
				_alRequests.Add(item);
				Monitor.PulseAll(_oLock);
			}
		}

		public void AddWriteRequest(CCmdQueueItem item)
		{
			if (item == null || item.Cmd == null)
			{
				return;
			}
			item.IsRead = false;
			lock (_oLock)
			{
				_alRequests.Add(item);
				Monitor.PulseAll(_oLock);
			}
		}

		/// <summary>
		/// Queues a request of the running method; it is a write when the method's variable is
		/// one of the command's request variables.
		/// </summary>
		public void AddMethodRequest(CCmdQueueItem item)
		{
			if (item == null)
			{
				return;
			}
			if (item.Cmd == null)
			{
				// A variable without the command asked for: the method learns of it as of a
				// failed transaction.
				item.HartProtocol.SetNotSent();
				AddResponse(item);
				return;
			}
			item.IsMethodRequest = true;
			short[] ashWrite = item.Cmd.WriteVarIds;
			item.IsRead = !(item.AttrVarValue != null && ashWrite != null && Array.IndexOf(ashWrite, item.AttrVarValue.TloId) >= 0);
			lock (_oLock)
			{
				_alMethodRequests.Add(item);
				Monitor.PulseAll(_oLock);
			}
		}

		/// <summary>
		/// The end of a transaction (sent or not): the item goes back to its database, which
		/// takes the reply into the variables and calls the item's callback.
		/// </summary>
		public void AddResponse(CCmdQueueItem item)
		{
			if (item != null && item.Db != null)
			{
				item.Db.AddResponseData(item);
			}
		}

		/// <summary>
		/// While a method runs only its own requests are sent; the others wait until it ends.
		/// </summary>
		public void MethodActivate(bool bStart)
		{
			lock (_oLock)
			{
				_bMethodActive = bStart;
				Monitor.PulseAll(_oLock);
			}
		}

		/// <summary>
		/// Going offline ends every waiting request as a communication error.
		/// </summary>
		public void OnConnectionStatusChange(bool bOnline)
		{
			ArrayList alEnded = new ArrayList();
			lock (_oLock)
			{
				_bOnline = bOnline;
				if (!bOnline)
				{
					alEnded.AddRange(_alMethodRequests);
					alEnded.AddRange(_alRequests);
					_alMethodRequests.Clear();
					_alRequests.Clear();
				}
				Monitor.PulseAll(_oLock);
			}
			foreach (CCmdQueueItem item in alEnded)
			{
				item.HartProtocol.SetNotSent();
				AddResponse(item);
			}
		}

		#endregion

		#region Worker

		/// <summary>
		/// The next request to send: the method's requests first; the others only while no
		/// method runs. Called with the lock held.
		/// </summary>
		private CCmdQueueItem TakeNext()
		{
			ArrayList alFrom = null;
			if (_alMethodRequests.Count > 0)
			{
				alFrom = _alMethodRequests;
			}
			else if (!_bMethodActive && _alRequests.Count > 0)
			{
				alFrom = _alRequests;
			}
			CCmdQueueItem item = null;
			if (alFrom != null)
			{
				item = (CCmdQueueItem)alFrom[0];
				alFrom.RemoveAt(0);
			}
			return item;
		}

		private void Run()
		{
			while (true)
			{
				CCmdQueueItem item = null;
				bool bOnline;
				lock (_oLock)
				{
					while (!_bStop && (item = TakeNext()) == null)
					{
						Monitor.Wait(_oLock);
					}
					if (_bStop)
					{
						return;
					}
					bOnline = _bOnline;
				}
				// The transaction runs without the lock, so requests can be added meanwhile.
				try
				{
					Send(item, bOnline);
				}
				catch (Exception)
				{
					item.HartProtocol.SetNotSent();
				}
				AddResponse(item);
			}
		}

		/// <summary>
		/// Sends one request through the comm server and keeps the answer in the item.
		/// </summary>
		private void Send(CCmdQueueItem item, bool bOnline)
		{
			CDataBase db = item.Db;
			ISDKCommServer server = db != null ? db.CommServer : null;
			byte[] abRequest = db != null ? db.GetRequestData(item.Cmd) as byte[] : null;
			item.HartProtocol.SetRequest(item.Cmd.Number, abRequest);
			if (!bOnline || server == null || abRequest == null)
			{
				item.HartProtocol.SetNotSent();
				return;
			}
			byte byResponseCode;
			byte byDeviceStatus;
			byte[] abReply;
			int iCommError = server.Transaction(db.ModuleID, item.Cmd.Number, abRequest, out byResponseCode, out byDeviceStatus, out abReply);
			if (iCommError == 0)
			{
				item.HartProtocol.SetReply(0, byResponseCode, byDeviceStatus, abReply);
			}
			else
			{
				item.HartProtocol.SetReply(iCommError, 0, 0, null);
			}
		}

		#endregion
	}
}
