using System;

namespace DeviceDriver
{
	/// <summary>
	/// One HART transaction as it went over the comm server: the command number and request
	/// bytes, and the answer: the transport result (CommError, 0 = the device answered), the
	/// response code (ErrorCode), the device status byte and the reply data bytes.
	/// </summary>
	public class CHartProtocol
	{
		/// <summary>
		/// CommError of a transaction that could not be sent (no comm server, device offline,
		/// no request data).
		/// </summary>
		public const int _ciNotSent = -1;

		#region Members
		private int _iCommand = 0;
		private byte[] _abRequestData = new byte[0];
		private int _iCommError = _ciNotSent;
		private byte _byErrorCode = 0;
		private byte _byDeviceStatus = 0;
		private byte[] _abReplyData = new byte[0];
		#endregion

		#region Properties

		public int Command
		{
			get { return _iCommand; }
		}

		public byte[] RequestData
		{
			get { return _abRequestData; }
		}

		/// <summary>
		/// The comm server's result: 0 when the device answered, else the transport error.
		/// </summary>
		public int CommError
		{
			get { return _iCommError; }
		}

		/// <summary>
		/// The response code of the reply (0 when the device did not answer).
		/// </summary>
		public byte ErrorCode
		{
			get { return _byErrorCode; }
		}

		public byte DeviceStatus
		{
			get { return _byDeviceStatus; }
		}

		public byte[] ReplyData
		{
			get { return _abReplyData; }
		}

		#endregion

		#region Setting the result

		internal void SetRequest(int iCommand, byte[] abRequestData)
		{
			_iCommand = iCommand;
			_abRequestData = abRequestData ?? new byte[0];
		}

		internal void SetReply(int iCommError, byte byErrorCode, byte byDeviceStatus, byte[] abReplyData)
		{
			_iCommError = iCommError;
			_byErrorCode = byErrorCode;
			_byDeviceStatus = byDeviceStatus;
			_abReplyData = abReplyData ?? new byte[0];
		}

		/// <summary>
		/// The transaction ended without an answer of the device.
		/// </summary>
		internal void SetNotSent()
		{
			SetReply(_ciNotSent, 0, 0, null);
		}

		#endregion
	}

	/// <summary>
	/// A request for one HART command in the command queue: the command, the variable it is
	/// for (its value callback reports the end of the transaction) and, once it has run, the
	/// transaction result (HartProtocol).
	/// </summary>
	public class CCmdQueueItem
	{
		#region Members
		private readonly CDataBase _db;
		private readonly CCmd _cmd;
		private readonly CAttrVarValue _attrVarValue;
		private readonly Types.tSetValueCallBack _callBack;
		private readonly CHartProtocol _hartProtocol = new CHartProtocol();
		private bool _bRead = true;
		private bool _bMethodRequest = false;
		#endregion

		/// <summary>
		/// A value given with the request (a method's transaction) is set into the variable now,
		/// before the request is built from the variables.
		/// </summary>
		public CCmdQueueItem(CDataBase db, CCmd cmd, CAttrVarValue attrVarValue, object value, Types.tSetValueCallBack callBack)
		{
			_db = db;
			_cmd = cmd;
			_attrVarValue = attrVarValue;
			_callBack = callBack;
			if (value != null && attrVarValue != null)
			{
				attrVarValue.ValueSetValue(value);
			}
		}

		#region Properties

		public CDataBase Db
		{
			get { return _db; }
		}

		public CCmd Cmd
		{
			get { return _cmd; }
		}

		public CAttrVarValue AttrVarValue
		{
			get { return _attrVarValue; }
		}

		public Types.tSetValueCallBack CallBack
		{
			get { return _callBack; }
		}

		public CHartProtocol HartProtocol
		{
			get { return _hartProtocol; }
		}

		/// <summary>
		/// False for a write request; method requests count as reads unless their variable is
		/// one of the command's request variables.
		/// </summary>
		public bool IsRead
		{
			get { return _bRead; }
			internal set { _bRead = value; }
		}

		/// <summary>
		/// True for a request of a running method (queued by AddMethodRequest).
		/// </summary>
		public bool IsMethodRequest
		{
			get { return _bMethodRequest; }
			internal set { _bMethodRequest = value; }
		}

		/// <summary>
		/// True when the device answered, the command does not take the response code for an
		/// error (warnings count as success) and the reply holds the data of the command's reply
		/// variables (a reply without them, such as the end of a list, reads nothing).
		/// </summary>
		public bool Success
		{
			get
			{
				return _cmd != null && _hartProtocol.CommError == 0 && _cmd.IsSuccess(_hartProtocol.ErrorCode) && ReplyComplete;
			}
		}

		private bool ReplyComplete
		{
			get
			{
				int iExpected = _cmd is CCmdIndexed ? 2 : 0;
				if (_cmd.ReadVarIds != null && _db != null)
				{
					foreach (short shTloId in _cmd.ReadVarIds)
					{
						CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.Online, shTloId);
						iExpected += value == null ? 0 : value.ByteSize;
					}
				}
				return _hartProtocol.ReplyData.Length >= iExpected;
			}
		}

		#endregion
	}
}
