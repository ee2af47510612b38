/*
 * Shared declarations for the driver: a schema-version constant and enums for data types, logic
 * comparisons and FTP result codes.
 */
using System;
using System.Xml.Serialization;

namespace DeviceDriver
{
	public struct Declarations
	{
		public const string SchemaVersion = "";
	}

	[Serializable()]
	public enum DDType
	{
		/// <summary>
		/// XmlEnum fixes the XML text each member serializes to, independent of the member's name
		/// in code.
		/// </summary>
		[XmlEnum("INTEGER")]
			INTEGER,

		[XmlEnum("UNSIGNED_INTEGER")]
			UNSIGNED_INTEGER,

		[XmlEnum("FLOAT")]
			FLOAT,

		[XmlEnum("ASCII")]
			ASCII
	}
	
	public enum enumLogicComparison
	{
		enAnd,
		enNand,
		enOr,
		enNor,
		enXor,
		enNot
	}

	public enum enumFtpResult
	{
		/// <summary>
		/// Zero means success, and each failure code follows in declaration order from 1.
		/// </summary>
		enFtpOk = 0,
		enFtpServerSocketConnectFailure,
		enFtpServerSocketCloseFailure,
		enFtpServerSocketFailure,
		enFtpDataSocketFailure,
		enFtpServerLoginFailure,
		enFtpResponseParseError,
		enFtpServerFailure,
		enFtpSocketClosed
	}
}
