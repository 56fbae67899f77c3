namespace Welbeza
{
    public static class ALStringExtensions
    {
        /// <summary>
        /// Extension form of ALCommon.TrimAndReplaceSpecialChars.
        /// </summary>
        public static string TrimAndReplaceSpecialChars(this string Value)
        {
            return ALCommon.TrimAndReplaceSpecialChars(Value);
        }
    }
}
