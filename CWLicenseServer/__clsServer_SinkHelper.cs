using System;
using System.Runtime.InteropServices;

namespace CWLicenseServer
{
	/// <summary>
	/// Event sink advised on the licence server's connection point by
	/// __clsServer_EventProvider: forwards the server's LicenseEvent to the
	/// registered handler.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class __clsServer_SinkHelper : __clsServer
	{
		// Cookie returned by Advise; Unadvise needs it.
		public int m_dwCookie;

		// Handler that receives the LicenseEvent.
		public __clsServer_LicenseEventEventHandler m_LicenseEventDelegate;

		/// <summary>
		/// Called by the licence server; passes the event on to the handler.
		/// </summary>
		public void LicenseEvent(bool bLicensed)
		{
			__clsServer_LicenseEventEventHandler handler = m_LicenseEventDelegate;
			if (handler != null)
			{
				handler(bLicensed);
			}
		}
	}
}
