// Stand-in for the base definitions library ZenbeFen.BaseDefinitions (outside code, no package is
// served): the bus category ids, the communication and transaction enums shared by the DTM
// library and the DTMs, and the helper functions BaseFunctions. Only what the callers use.
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace ZenbeFen.BaseDefinitions
{
    /// <summary>The FDT bus categories (protocols) known by id.</summary>
    public enum BUSCATEGORIES
    {
        /// <summary>HART (FDT HART protocol 036D1498-387B-11D4-86E1-00E0987270B9).</summary>
        HART = 0,
    }

    /// <summary>
    /// Communication error of a transaction (BaseTransactionInfo.CommError). NO_COMM_ERROR means
    /// the device answered; every other value means there is no usable answer.
    /// </summary>
    public enum COMM_ERROR
    {
        NO_COMM_ERROR = 0,
        /// <summary>There is no connection (no communication set, not connected or refused).</summary>
        NO_CONNECTION = 1,
        /// <summary>No answer within the timeout.</summary>
        TIMEOUT = 2,
        /// <summary>The answer could not be read (malformed frame or document).</summary>
        PROTOCOL = 3,
        /// <summary>The transaction was aborted (cancel, disconnect, release).</summary>
        ABORTED = 4,
    }

    /// <summary>
    /// The other spelling of the communication errors that some callers use; its values are the
    /// COMM_ERROR values themselves, so both compare with the same CommError.
    /// </summary>
    public static class COMMUNICATION_ERROR
    {
        public const COMM_ERROR NOERROR = COMM_ERROR.NO_COMM_ERROR;
        public const COMM_ERROR PROTOCOL = COMM_ERROR.PROTOCOL;
    }

    /// <summary>State of a transaction block, reported to ITransactionCallback.OnTransactionBlockStateChange.</summary>
    public enum TBLOCK_STATE
    {
        /// <summary>The block is queued.</summary>
        TBLOCK_QUEUED = 0,
        /// <summary>The block's transactions are being sent.</summary>
        TBLOCK_RUNNING = 1,
        /// <summary>Every transaction of the block has been run (see its BlockResult).</summary>
        TBLOCK_FINISHED = 2,
        /// <summary>The block was aborted before its end.</summary>
        TBLOCK_ABORTED = 3,
    }

    /// <summary>What a transaction block is for.</summary>
    public enum TRANSACTION_TYPE
    {
        /// <summary>Single requests (the DTM's own, the device driver's, the channel's).</summary>
        TRANSACTION_REQUEST = 0,
        /// <summary>The validation after a connect (GetValidationTransactions).</summary>
        TRANSACTION_VALIDATION = 1,
        TRANSACTION_UPLOAD = 2,
        TRANSACTION_DOWNLOAD = 3,
    }

    /// <summary>Result of a transaction block.</summary>
    public enum BLOCK_RESULT
    {
        BLOCK_RESULT_OK = 0,
        /// <summary>A transaction failed, or a callback marked the block as failed.</summary>
        BLOCK_RESULT_ERROR = 1,
    }

    /// <summary>Languages a DTM offers, by Windows locale id.</summary>
    public enum LANGUAGE_ID
    {
        English_US = 0x0409,
    }

    /// <summary>Helper functions of the base definitions.</summary>
    public static class BaseFunctions
    {
        /// <summary>The FDT protocol id (bus category GUID, upper case) of a bus category.</summary>
        public static string GetCategoryGUID(BUSCATEGORIES category)
        {
            switch (category)
            {
                case BUSCATEGORIES.HART:
                    return "036D1498-387B-11D4-86E1-00E0987270B9";
                default:
                    throw new ArgumentOutOfRangeException("category", category, "Unknown bus category");
            }
        }

        /// <summary>
        /// Registers the namespace declarations of the node in the manager: each prefixed one
        /// under its prefix, the default one under "x". Always returns true.
        /// </summary>
        public static bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node)
        {
            if (node != null && node.Attributes != null)
            {
                foreach (XmlAttribute definition in node.Attributes)
                {
                    if (definition.Prefix == "xmlns")
                    {
                        nsMgr.AddNamespace(definition.LocalName, definition.Value);
                    }
                    else if (definition.LocalName == "xmlns")
                    {
                        nsMgr.AddNamespace("x", definition.Value);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Converts a hex byte string into its bytes: two hex digits a byte, separators '-', ':',
        /// '.' and blanks allowed between them ("00-07-08-19-00" and "0007081900" give the same
        /// five bytes). Throws FormatException for anything else.
        /// </summary>
        public static byte[] ConvertStringToByteArray(string text)
        {
            if (text == null)
            {
                throw new FormatException("No byte string");
            }
            StringBuilder digits = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '-' || c == ':' || c == '.' || char.IsWhiteSpace(c))
                {
                    continue;
                }
                if (!Uri.IsHexDigit(c))
                {
                    throw new FormatException("Not a hex byte string: " + text);
                }
                digits.Append(c);
            }
            if (digits.Length == 0 || digits.Length % 2 != 0)
            {
                throw new FormatException("Not a hex byte string: " + text);
            }
            byte[] result = new byte[digits.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>The bytes as upper case hex digits without separators ("" for null).</summary>
        public static string ConvertByteArrayToString(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
    }
}
