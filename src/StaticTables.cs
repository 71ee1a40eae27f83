/*
 * Holds two process-wide static Hashtables, both null until something assigns them.
 */
using System.Collections;

internal class StaticTables
{
	internal static Hashtable primaryTable;
	internal static Hashtable secondaryTable;
}
