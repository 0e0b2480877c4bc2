/*
 * Checks input strings with anchored regular expressions, so each method returns true only when
 * the whole string matches.
 */
using System.Text.RegularExpressions;

namespace _IXVOBEX.App_Code
{
    /// <summary>
    /// 输入校验
    /// </summary>
    class RegexHelper
    {
        /// <summary>
        /// 是否为数字，如 10、2.5
        /// </summary>
        public static bool IsNumeric(string value)
        {
            // Digits with an optional fraction part: "10" and "2.5" pass, while "2.", ".5" and
            // "-1" fail.
            return Regex.IsMatch(value, @"^[0-9]+(\.[0-9]+)?$");
        }

        /// <summary>
        /// 是否为整数
        /// </summary>
        public static bool IsInt(string value)
        {
            return Regex.IsMatch(value, @"^[0-9]+$");
        }
    }
}
