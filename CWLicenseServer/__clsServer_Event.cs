using System;

namespace CWLicenseServer
{
	/// <summary>
	/// Event interface of the licence server class: registers and unregisters
	/// handlers for its LicenseEvent.
	/// </summary>
	public interface __clsServer_Event
	{
		/// <summary>
		/// Registers a handler for the LicenseEvent.
		/// </summary>
		void add_LicenseEvent(__clsServer_LicenseEventEventHandler f);

		/// <summary>
		/// Unregisters a handler for the LicenseEvent.
		/// </summary>
		void remove_LicenseEvent(__clsServer_LicenseEventEventHandler f);
	}
}
