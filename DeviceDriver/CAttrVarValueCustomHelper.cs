using System;

namespace DeviceDriver
{
	/// <summary>
	/// Reads values one after the other from a reply buffer in the device encoding (high byte
	/// first). Each read starts at the index and moves it past the value; bytes missing at the
	/// end of the buffer read as 0, and the index still moves on.
	/// </summary>
	public static class CAttrVarValueCustomHelper
	{
		/// <summary>
		/// An unsigned byte.
		/// </summary>
		public static byte GetValueUInt1(byte[] abData, ref int iIndex)
		{
			return GetBytes(abData, ref iIndex, 1)[0];
		}

		/// <summary>
		/// An IEEE 754 single precision number of 4 bytes.
		/// </summary>
		public static float GetValueFloat(byte[] abData, ref int iIndex)
		{
			byte[] abValue = GetBytes(abData, ref iIndex, 4);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(abValue);
			}
			return BitConverter.ToSingle(abValue, 0);
		}

		private static byte[] GetBytes(byte[] abData, ref int iIndex, int iSize)
		{
			byte[] abRet = new byte[iSize];
			if (abData != null && iIndex >= 0 && iIndex + iSize <= abData.Length)
			{
				Array.Copy(abData, iIndex, abRet, 0, iSize);
			}
			iIndex += iSize;
			return abRet;
		}
	}
}
