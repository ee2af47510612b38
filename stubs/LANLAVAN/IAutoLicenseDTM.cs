// Stand-in for the licence frame's COM interface IAutoLicenseDTM (outside code, no package is
// served). Only the members that its caller, IAutoLicenseDTM2, redeclares.
namespace LANLAVAN.C4DC.Interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("5D0E2C33-7E1B-4C51-9B0B-0D7A3C2B1A10"), TypeLibType((short) 0x1040)]
    public interface IAutoLicenseDTM
    {
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetFrameName();
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetVersion();
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetLicenseType();
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetUser();
    }
}
