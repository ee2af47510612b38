/*
 * Declares a COM-imported interface, identified by its GUID, that extends IAutoLicenseDTM by
 * redeclaring four parameterless getters, each returning a BSTR marshaled to a .NET string, with
 * dispatch IDs 3 through 6.
 */
namespace LANLAVAN.C4DC.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("CFB7EEE5-1BE6-47B5-A28D-28FFD231A442"), TypeLibType((short) 0x1040)]
    public interface IAutoLicenseDTM2 : IAutoLicenseDTM
    {
        /// <summary>
        /// These methods are redeclared with new so that the interface slots follow this
        /// declaration order.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new string GetFrameName();
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetVersion();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        new string GetLicenseType();
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new string GetUser();
    }
}
