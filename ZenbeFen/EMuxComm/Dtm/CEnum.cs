using System;
using System.Runtime.InteropServices;

namespace ZenbeFen.EMuxComm.Dtm
{
	/// <summary>
	/// Enum for HARTUDP Message Type
	/// </summary>
	[ComVisible(false)]
	enum enumHARTUDPMessageType
	{
		/// <summary>
		/// Request is 0, Response 1 and Publish 2, following on from Unknown.
		/// </summary>
		Unknown = -1,
		Request,
		Response,
		Publish,
	}

	/// <summary>
	/// Enum for HARTUDP Message Id
	/// </summary>
	[ComVisible(false)]
	enum enumHARTUDPMessageId
	{
		Unknown = -1,
		/// <summary>
		/// The numeric values are explicit from 0 upward; reordering members changes the ids.
		/// </summary>
		SessionInitiate = 0,	//Session Initiate
		SessionClose,		//Session Close
		KeepAlive,		//KeepAlive
		HARTCmd,		//HART CMD0/1/2/3
	}

	/// <summary>
	/// Enum for HARTUDP Message Status
	/// </summary>
	[ComVisible(false)]
	enum enumHARTUDPStatus
	{
		Success = 0,		// Success!
	}
}
