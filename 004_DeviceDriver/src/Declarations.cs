namespace DeviceDriver
{
    /// -------------------------------------------------------

    /// <summary>
    /// Provides logical comparisons
    /// </summary>

    public enum enumLogicComparison
    {
        /// <summary>
        /// Logical AND
        /// </summary>
        enAnd = 0,

        /// <summary>
          /// Logical NAND
          /// </summary>
        enNand = 1,

        /// <summary>
          /// Logical OR
          /// </summary>
        enOr = 2,

        /// <summary>
          /// Logical NOR
          /// </summary>
        enNor = 3,
        
        /// <summary>
          /// Logical XOR
          /// </summary>
        enXor = 4,
        
        /// <summary>
          /// Logical NOT
          /// </summary>
        enNot = 5

    }

    /// -------------------------------------------------------

    /// <summary>
    /// Data type values used for DD variables (see Function API X.04.y Chapter 7.10)
    /// </summary>
    [System.Serializable]
    public enum DDType
    {
      /// <summary>
        /// DDType INTEGER
        /// </summary>
      [System.Xml.Serialization.XmlEnumAttribute(Name = "INTEGER")]
      INTEGER,
      /// <summary>
        /// DDType UNSIGNED_INTEGER
        /// </summary>
      [System.Xml.Serialization.XmlEnumAttribute(Name = "UNSIGNED_INTEGER")]
      UNSIGNED_INTEGER,
        /// <summary>
        /// DDType FLOAT
        /// </summary>
      [System.Xml.Serialization.XmlEnumAttribute(Name = "FLOAT")]
      FLOAT,
      /// <summary>
        /// DDType ASCII
        /// </summary>
      [System.Xml.Serialization.XmlEnumAttribute(Name = "ASCII")]
      ASCII,

    }


    /// <summary>
    /// Consts are copied into calling assemblies at compile time, so changing SchemaVersion only
    /// reaches callers after they are rebuilt. Being a struct with only a const member, it is never
    /// meant to hold instance data.
    /// </summary>
    public struct Declarations
    {
      /// <summary>
      /// Version of DeviceDriver XML schema
      /// </summary>
      public const string SchemaVersion = "";   
    }

    /// -------------------------------------------------------

    /// <summary>
    /// Result-coding for device driver ftp functions
    /// </summary>
    public enum enumFtpResult
    {
      /// <summary>
      /// ftp operation successfull
      /// </summary>
      enFtpOk,
      /// <summary>
      /// could not open ftp connection
      /// </summary>
      enFtpServerSocketConnectFailure,
      /// <summary>
      ///  could not close ftp connection
      /// </summary>
      enFtpServerSocketCloseFailure,
      /// <summary>
      /// could not open ftp connection
      /// </summary>
      enFtpServerSocketFailure,
      /// <summary>
      ///  ftp data socket failure
      /// </summary>
      enFtpDataSocketFailure,
      /// <summary>
      /// could not login to ftp server
      /// </summary>
      enFtpServerLoginFailure,
      /// <summary>
      /// respone from ftp server could not be parsed
      /// </summary>
      enFtpResponseParseError,
      /// <summary>
      /// ftp server returned error 
      /// </summary>
      enFtpServerFailure,
      /// <summary>
      /// ftp connection was closed encountered
      /// </summary>
      enFtpSocketClosed
    }

}
