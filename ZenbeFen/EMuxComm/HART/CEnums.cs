using System.Runtime.InteropServices;

namespace ZenbeFen.EMuxComm.HART
{
	#region enumSections

	/// <summary>
	/// Section enumeration for GUIHART Protocol Frame
	/// </summary>
	[ComVisible(false)]
	public enum enumSections { Unknown = -1, Preamble, FrameStart, Address, Command, Count, Status, Data, CheckSum, Max }

	#endregion // enumSections

	#region enumFrameType

	/// <summary>
	/// Enumeration for type of GUIHART Frame
	/// </summary>
	[ComVisible(false)]
	public enum enumFrameType { Unknown = -1, MasterToSlave, SlaveToMaster, BurstMode, Max = BurstMode }

	#endregion // enumFrameType

	#region enumMasterType

	/// <summary>
	/// Enumeration for type of GUIHART MasterType
	/// </summary>
	[ComVisible(false)]
	public enum enumMasterType { Unknown = -1, PrimaryMaster, SecondaryMaster, Max = SecondaryMaster }

	#endregion // enumMasterType

	#region enumErrorCodes

	/// <summary>
	/// Enumeration for all the Error codes for GUIHART protocol communications
	/// </summary>
	[ComVisible(false)]
	public enum enumErrorCodes
	{
		/// <summary>
		/// Ok must remain 0; every error follows in declaration order, so inserting a member
		/// renumbers all later codes.
		/// </summary>
		Ok = 0,
		// Internal Errors
		EtherAddressResolveFailed,
		EtherConnectFailed,
		EtherDisconnectFailed,
		InvalidProtocolGenerator,
		UnknownProtocolGeneratorType,
		InvalidProtocolFilter,
		UnknownProtocolFilterType,
		SendFrameBuildingFailed,
		SendingFrameFailed,
		ProtocolFilterTimeout,
		ProtocolFilterInvalidData,
		JobCancelled,
		SetFDTStateFailed,
		InvalidJob,
		InvalidJobType,
		InvalidPostActions
	}

	#endregion // enumErrorCodes
}
