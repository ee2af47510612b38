using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// The calculation queue of one driver instance. A worker thread runs the queued items
	/// (observer changes, value sets, method starts, scope changes, transaction replies) one by
	/// one, so attribute values are only changed on this thread, and the callbacks of observers
	/// and methods are called from it. Once a second, while the device is online, it lets the
	/// database read the dynamic variables again whose refresh time has passed.
	/// </summary>
	public class CAttrCalcQueue
	{
		/// <summary>
		/// Longest wait between two refresh checks, in milliseconds.
		/// </summary>
		private const int _ciRefreshCheckMs = 1000;

		#region Members
		private readonly CDataBase _db;
		private readonly object _oLock = new object();
		private readonly Queue _qItems = new Queue();
		private Thread _thread = null;
		private bool _bStop = false;

		[ThreadStatic]
		private static bool _bOnQueueThread;

		private static readonly ConditionalWeakTable<CDataBase, CAttrCalcQueue> _queues = new ConditionalWeakTable<CDataBase, CAttrCalcQueue>();
		#endregion

		public CAttrCalcQueue(CDataBase db)
		{
			_db = db;
			if (db != null)
			{
				lock (_queues)
				{
					_queues.Remove(db);
					_queues.Add(db, this);
				}
			}
		}

		/// <summary>
		/// The calculation queue of a database; null if it has none.
		/// </summary>
		public static CAttrCalcQueue Of(CDataBase db)
		{
			CAttrCalcQueue queue = null;
			if (db != null)
			{
				lock (_queues)
				{
					_queues.TryGetValue(db, out queue);
				}
			}
			return queue;
		}

		/// <summary>
		/// True on the thread of a calculation queue: code running there can't wait for replies,
		/// because they are handled on that same thread.
		/// </summary>
		public static bool OnQueueThread
		{
			get { return _bOnQueueThread; }
		}

		#region Start & stop

		/// <summary>
		/// Starts the worker; items added before are run now.
		/// </summary>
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
				_thread.Name = "DeviceDriver calculation queue";
				_thread.IsBackground = true;
			}
			_thread.Start();
		}

		/// <summary>
		/// Ends the worker after the item it is running; items still waiting are dropped.
		/// </summary>
		public void Stop()
		{
			Thread thread;
			lock (_oLock)
			{
				thread = _thread;
				_thread = null;
				_bStop = true;
				_qItems.Clear();
				Monitor.PulseAll(_oLock);
			}
			if (thread != null && thread != Thread.CurrentThread)
			{
				thread.Join();
			}
		}

		#endregion

		public void Add(CAttrCalcQueueItem item)
		{
			if (item == null)
			{
				return;
			}
			lock (_oLock)
			{
				_qItems.Enqueue(item);
				Monitor.PulseAll(_oLock);
			}
		}

		#region Worker

		private void Run()
		{
			_bOnQueueThread = true;
			DateTime dtLastCheck = DateTime.MinValue;
			while (true)
			{
				CAttrCalcQueueItem item = null;
				lock (_oLock)
				{
					if (!_bStop && _qItems.Count == 0)
					{
						Monitor.Wait(_oLock, _ciRefreshCheckMs);
					}
					if (_bStop)
					{
						return;
					}
					if (_qItems.Count > 0)
					{
						item = (CAttrCalcQueueItem)_qItems.Dequeue();
					}
				}
				// Items run without the lock: they may add items and call out.
				if (item != null)
				{
					try
					{
						item.Execute();
					}
					catch (Exception ex)
					{
						// A failing item must not end the queue; the next item runs.
						Trace.WriteLine("DeviceDriver: " + item.GetType().Name + " failed: " + ex);
					}
				}
				if ((DateTime.Now - dtLastCheck).TotalMilliseconds >= _ciRefreshCheckMs || DateTime.Now < dtLastCheck)
				{
					dtLastCheck = DateTime.Now;
					try
					{
						// A device that is not connected can't be read.
						if (_db.ConnectionStatus == enumSDKConnectionState.enumSDKConnectionOnline)
						{
							_db.CheckRefreshTime();
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine("DeviceDriver: refresh check failed: " + ex);
					}
				}
			}
		}

		#endregion
	}
}
