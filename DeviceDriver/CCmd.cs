using System;

namespace DeviceDriver
{
	/// <summary>
	/// A HART command of the device: its number, the variables (TLO ids) whose values make up
	/// the request in order, the variables the reply fills in order, and the response codes the
	/// command defines.
	/// </summary>
	public class CCmd
	{
		#region Members
		private readonly int _iNumber;
		private readonly short[] _ashWriteVarIds;
		private readonly short[] _ashReadVarIds;
		private readonly CResponseCode[] _aResponseCodes;
		#endregion

		/// <summary>
		/// Empty id lists are kept as null: a command without request variables has null
		/// WriteVarIds, one without reply variables null ReadVarIds.
		/// </summary>
		public CCmd(int iCmdNumber, short[] ashWriteVarIds, short[] ashReadVarIds, CResponseCode[] aResponseCodes)
		{
			_iNumber = iCmdNumber;
			_ashWriteVarIds = (ashWriteVarIds != null && ashWriteVarIds.Length > 0) ? ashWriteVarIds : null;
			_ashReadVarIds = (ashReadVarIds != null && ashReadVarIds.Length > 0) ? ashReadVarIds : null;
			_aResponseCodes = aResponseCodes ?? new CResponseCode[0];
		}

		#region Properties

		public int Number
		{
			get { return _iNumber; }
		}

		public short[] WriteVarIds
		{
			get { return _ashWriteVarIds; }
		}

		public short[] ReadVarIds
		{
			get { return _ashReadVarIds; }
		}

		public CResponseCode[] ResponseCodes
		{
			get { return _aResponseCodes; }
		}

		/// <summary>
		/// True when the command carries request variables, that is, when sending it may change
		/// the device.
		/// </summary>
		public bool HasRequestData
		{
			get { return _ashWriteVarIds != null; }
		}

		#endregion

		#region Response codes

		/// <summary>
		/// The response code as the command lists it; null for a code it does not list.
		/// </summary>
		public CResponseCode GetResponseCode(byte byCode)
		{
			foreach (CResponseCode rc in _aResponseCodes)
			{
				if (rc != null && rc.Code == byCode)
				{
					return rc;
				}
			}
			return null;
		}

		/// <summary>
		/// What the response code means for this command. A listed code has its own action. Of
		/// the codes the command does not list, 0 is success and 8 (the HART warning code) a
		/// warning; every other code (1..7, 9..31 and 32 and above) is an error.
		/// </summary>
		public CResponseCode.enResponseAction GetResponseAction(byte byCode)
		{
			CResponseCode rc = GetResponseCode(byCode);
			if (rc != null)
			{
				return rc.Action;
			}
			if (byCode == 0)
			{
				return CResponseCode.enResponseAction.Success;
			}
			if (byCode == 8)
			{
				return CResponseCode.enResponseAction.Warning;
			}
			return CResponseCode.enResponseAction.Error;
		}

		/// <summary>
		/// The text of a listed response code; for an unlisted one its number.
		/// </summary>
		public string GetResponseText(byte byCode)
		{
			CResponseCode rc = GetResponseCode(byCode);
			return rc != null ? rc.Text : "Response code " + byCode;
		}

		/// <summary>
		/// True when the response code does not make the transaction fail (success or warning).
		/// </summary>
		public bool IsSuccess(byte byCode)
		{
			return GetResponseAction(byCode) != CResponseCode.enResponseAction.Error;
		}

		#endregion
	}

	/// <summary>
	/// A command that addresses one entry of a list: the request starts with the index (2 bytes,
	/// high byte first) and the reply echoes it before the reply variables.
	/// </summary>
	public class CCmdIndexed : CCmd
	{
		private readonly int _iIndex;

		public CCmdIndexed(int iCmdNumber, int iIndex, short[] ashWriteVarIds, short[] ashReadVarIds, CResponseCode[] aResponseCodes)
			: base(iCmdNumber, ashWriteVarIds, ashReadVarIds, aResponseCodes)
		{
			_iIndex = iIndex;
		}

		public int Index
		{
			get { return _iIndex; }
		}
	}
}
