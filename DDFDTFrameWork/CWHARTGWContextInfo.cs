using ZenbeFen.Communication;

namespace DDFDTFrameWork
{
    /// <summary>
    /// The context of a command 77 the gateway DTM sends for a child DTM: besides the child's
    /// invoke id and connection, the command the child sent and the IO card and channel of its
    /// own command 77, so the answer can be given back in the child's terms.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CWHARTGWContextInfo : BaseContextInfo
    {
        /// <summary>The command the child sent (77 when it sent a pass-through frame itself).</summary>
        public byte OriginCommand { get; set; }

        /// <summary>The channel of the child's own command 77.</summary>
        public byte OriginChannel { get; set; }

        /// <summary>The IO card of the child's own command 77.</summary>
        public byte OriginIOCard { get; set; }
    }
}
