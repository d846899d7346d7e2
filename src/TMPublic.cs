/*
 * Static helpers for string and date formatting, SQL literal building, XML validation and value
 * conversion. Each method works on its arguments alone. The only shared state is one Random
 * instance, guarded by a lock. The date helpers produce and parse compact digit forms such as
 * yyyyMMdd and yyyyMM. getTimeByYYYYMM and GetDateByInt turn those digit strings back into
 * DateTime values.
 */
using System;
using System.Xml;

namespace UFIDA.Retail.Utility
{
    public class TMPublic
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 切分字符串
        /// </summary>
        /// <param name="s">要切分的字符串</param>
        /// <returns>按逗号切分后的字符串数组</returns>
        public static String[] SpilitString(string s)
        {
            //正则表达式
            string[] returnString = System.Text.RegularExpressions.Regex.Split(s, ",");
            // The pattern "," has no regex metacharacters, so this splits on each literal comma.
            // For example "a,,b" gives three items, the middle one empty, and an empty input gives
            // one empty string.
            return returnString;
        }



        /// <summary>
        /// 获取100-998随机数
        /// </summary>
        /// <returns></returns>
        static public int GetRandom()
        {
            // Next excludes its upper bound, so results fall in 100..998. One shared generator, as
            // new ones made in quick succession get the same clock seed.
            lock (random)
            {
                return random.Next(100, 999);
            }
        }

        /// <summary>
        /// 获取当前时间格式yyyyMMddHHmmsszzz
        /// </summary>
        static public string getTimeStr(DateTime inputDate)
        {
            string result = string.Empty;
            // Example: 2008-06-26 09:05:03.007 gives "20080626090503007", 17 characters. The last
            // three digits are milliseconds, and the year is not padded.
            result = string.Format("{0}{1}{2}{3}{4}{5}{6}"
                , inputDate.Year
                , inputDate.Month.ToString().PadLeft(2, '0')
                , inputDate.Day.ToString().PadLeft(2, '0')
                , inputDate.Hour.ToString().PadLeft(2, '0')
                , inputDate.Minute.ToString().PadLeft(2, '0')
                , inputDate.Second.ToString().PadLeft(2, '0')
                , inputDate.Millisecond.ToString().PadLeft(3, '0')
                );
            return result;
        }


        /// <summary>
        /// 获取当前时间格式yyyyMMdd
        /// </summary>
        static public string getTimeYMD(DateTime inputDate)
        {
            string result = string.Empty;
            // Example: 2008-06-26 gives "20080626".
            result = string.Format("{0}{1}{2}"
                , inputDate.Year
                , inputDate.Month.ToString().PadLeft(2, '0')
                , inputDate.Day.ToString().PadLeft(2, '0')
                );
            return result;
        }

        /// <summary>
        /// 获取当前时间格式yyyyMM
        /// </summary>
        static public string getTimeMonthEnd(DateTime inputDate)
        {
            string result = string.Empty;
            // Example: June 2008 gives "200806", the form getTimeByYYYYMM reads back.
            result = string.Format("{0}{1}"
                , inputDate.Year
                , inputDate.Month.ToString().PadLeft(2, '0')
                );
            return result;
        }

        /// <summary>
        /// 根据传的OttMonthEnd返回出DateTime格式数据
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        static public DateTime getTimeByYYYYMM(string inputStr)
        {
            // Only the first six characters are used. "200806" becomes "2008-06-01 00:00:00", the
            // first day of that month. Input shorter than six characters throws
            // ArgumentOutOfRangeException, and a month such as 13 makes DateTime.Parse throw
            // FormatException.
            string result = inputStr.Substring(0, 4) + "-" + inputStr.Substring(4, 2) + "-01 00:00:00";
            return DateTime.Parse(result);
        }


        /// <summary>
        /// 格式化字段
        /// </summary>
        /// <returns></returns>
        static public string FormatFieldString(string s)
        {
            // Adds the quotes only and leaves s unchanged inside them: abc becomes 'abc'.
            return "'" + s + "'";
        }

        /// <summary>
        /// 格式化字段
        /// </summary>
        /// <returns></returns>
        static public string FormatFieldLikeString(string s)
        {
            // Wraps the value in wildcards so a SQL LIKE matches it anywhere in the field: abc
            // becomes '%abc%'.
            return "'%" + s + "%'";
        }



        /// <summary>
        ///  static  DateTime GetDateByInt(int inputInt)
        /// </summary>
        /// <param name="inputInt">20080626</param>
        /// <returns>2008-6-26 0:0:0</returns>
        static public DateTime GetDateByInt(int inputInt)
        {

            string resultStr = inputInt.ToString();

            // Only eight-character values get past this check, so 2008626 is rejected. 20081326
            // passes it and then fails in ToDateTime.
            if (resultStr.Length != 8)
            {
                throw new System.Exception("format error");
            }

            DateTime result;

            resultStr = resultStr.Substring(0, 4) + "-" + resultStr.Substring(4, 2) + "-" + resultStr.Substring(6, 2);

            try
            {
                result = Convert.ToDateTime(resultStr);
            }
            catch (Exception)
            {
                // Rethrows the conversion error unchanged, so the caller sees the original
                // FormatException.
                throw;
            }
            return result;
        }

        /// <summary>
        /// 转换字符中的单引号，防止SQl注入式
        /// </summary>
        /// <param name="orignString"></param>
        /// <returns></returns>
        static public string SqlDangerous(string orignString)
        {
            // Doubling each quote keeps it literal inside a quoted SQL string: O'Brien becomes
            // O''Brien.
            return orignString.Replace("'", "''");
        }

        /// <summary>
        /// 检查XML是否符合规范
        /// </summary>
        /// <param name="strXML">XML字符串</param>
        /// <returns></returns>
        static public bool CheckXML(string strXML)
        {
            // Empty or whitespace-only text counts as valid XML here.
            if (strXML.Trim() == "")
            {
                return true;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities while parsing.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(strXML);
            }
            catch 
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 将用数字表示的月份转换为英文
        /// </summary>
        /// <param name="month">月份</param>
        /// <returns>返回英文月份</returns>
        static public string GetMonthName(int month)
        {
            string monthName = string.Empty;
            // Months 1 to 12 map to three-letter English names. Any other number gives "NoDefine".
            switch (month)
            {
                case 1:
                    monthName = "Jan";
                    break;
                case 2:
                    monthName = "Feb";
                    break;
                case 3:
                    monthName = "Mar";
                    break;
                case 4:
                    monthName = "Apr";
                    break;
                case 5:
                    monthName = "May";
                    break;
                case 6:
                    monthName = "Jun";
                    break;
                case 7:
                    monthName = "Jul";
                    break;
                case 8:
                    monthName = "Aug";
                    break;
                case 9:
                    monthName = "Sep";
                    break;
                case 10:
                    monthName = "Oct";
                    break;
                case 11:
                    monthName = "Nov";
                    break;
                case 12:
                    monthName = "Dec";
                    break;
                default:
                    monthName = "NoDefine";
                    break;
            }
            return monthName;
        }

        public static Object ConvertForBoolean(Object s)
        {
            Object result = false;
            // Compares the ToString form, so both the int 1 and the string "1" become boxed true.
            // Any value other than "1" or "0", such as "yes", is returned as it was passed in.
            if (s.ToString() == "1")
            {
                result = true;
            }
            else if (s.ToString() == "0")
            {
                result = false;
            }
            else
            {
                result = s;
            }
            return result;
        }
        

     }
}
