using System;

namespace DeviceDriver
{
	/// <summary>
	/// One response code a HART command may answer with, and what it means for the transaction:
	/// success, success with a warning, or error.
	/// </summary>
	public class CResponseCode
	{
		/// <summary>
		/// What a response code means for the transaction. Warnings count as success.
		/// </summary>
		public enum enResponseAction
		{
			Success,
			Warning,
			Error
		}

		#region Members
		private readonly byte _byCode;
		private readonly enResponseAction _enAction;
		private readonly string _sText;
		#endregion

		public CResponseCode(int iCode, enResponseAction enAction, string sText)
		{
			_byCode = Convert.ToByte(iCode);
			_enAction = enAction;
			_sText = sText;
		}

		#region Properties

		public byte Code
		{
			get { return _byCode; }
		}

		public enResponseAction Action
		{
			get { return _enAction; }
		}

		public string Text
		{
			get { return _sText; }
		}

		#endregion
	}
}
