using System.Collections;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;

internal class SharedTable
{
    /// <summary>
    /// Starts null; nothing here creates it, so it must be assigned before use.
    /// </summary>
    internal static Hashtable Table;
}
