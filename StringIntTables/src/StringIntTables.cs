/*
 * Holds three static string-to-int dictionaries, visible throughout the assembly.
 */
using System.Collections.Generic;

class StringIntTables
{
    /// <summary>
    /// Each table starts null, since none of the fields has an initializer.
    /// </summary>
    internal static Dictionary<string, int> FirstTable;

    internal static Dictionary<string, int> SecondTable;

    internal static Dictionary<string, int> ThirdTable;
}
