using System;

namespace CWLicenseServer
{
	/// <summary>
	/// Handler for the licence server's LicenseEvent.
	/// </summary>
	/// <param name="bLicensed">True if the licence was granted.</param>
	public delegate void __clsServer_LicenseEventEventHandler(bool bLicensed);
}
