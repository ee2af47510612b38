using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// The part of a device variable a screen observes: its declaration (the label text) or its
	/// value. The members are the observer kinds the screens' AddObserver takes.
	/// </summary>
	internal static class enumPropertyObserver
	{
		public const enumSDKStdAttributeObserver declaration = enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Text;
		public const enumSDKStdAttributeObserver value = enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Value;
	}
}
