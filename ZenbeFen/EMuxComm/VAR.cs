/*
 * Numbers named entries for device data, menus, buttons, license state and table columns; the
 * first is 2 and each later member is one higher.
 */
using System.Runtime.InteropServices;

namespace ZenbeFen.EMuxComm
{
	[ComVisible(false)]
	enum VAR
	{
		DeviceName = 2,
		DtmVersion,
		DtmManufacturer,
		VarDevicePicture,
		VarManufacturerPicture,
		DtmCopyright,
		DtmInstallPath,
		MenuAbout,
		MenuConfiguration,
		MenuDtmAddress,
		VarProjectTag,
		VarSocketTimeout,
		VarRetries,
		BtnCancel,
		BtnApply,
		BtnClose,
		BtnHelp,
		AddressData,
		AddressDataUpdate,
		LicenseState,
		NOLicense,
		RestrictedLicense,
		SerialNumber,
		ButtonDtmAddressDownload,
		ColDeviceName,
		ColTag,
		ColAddress,
		ColUdpAddress,
		ColUdpPort
	}
}
