/*
 * Exposes one static Hashtable shared process-wide; it stays null until assigned.
 */
using System.Collections;

internal class SharedTable
{
    internal static Hashtable Table;
}
