using System;

namespace UFIDA.Retail.Utility
{
    /// <summary>
    /// 通用的文本判断
    /// </summary>
    public class GeneralLibrary
    {
        /// <summary>
        /// 判断字符串是否为整数
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>int.Parse能否转换该字符串</returns>
        public static bool IsInteger(string value)
        {
            int result;
            return int.TryParse(value, out result);
        }

        /// <summary>
        /// 判断字符串是否为数字
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>double.Parse能否转换该字符串</returns>
        public static bool IsNumeric(string value)
        {
            double result;
            return double.TryParse(value, out result);
        }

        /// <summary>
        /// 判断字符串是否为日期
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>DateTime.Parse能否转换该字符串</returns>
        public static bool IsDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result);
        }
    }
}
