/*
 * Reads one value from a UTF-8 INI file by walking its lines in order, remembering the latest
 * [section] header, and returning the trimmed text after the first "key=" line inside the
 * requested section; otherwise "".
 */
using System.IO;
using System.Text;

namespace ClassLibrary1
{
    /// <summary>
    /// 共通処理
    /// </summary>
    public static class cls共通処理
    {
        /// <summary>
        /// ＩＮＩファイル(UTF-8)の [strSection] にある strKey の値を返す。無い時は ""。
        /// </summary>
        public static string fncGetIni(string strSection, string strKey, string strPath)
        {
            string strNow = "";
            foreach (string strLine in File.ReadAllLines(strPath, Encoding.UTF8))
            {
                string strData = strLine.Trim();
                if (strData.StartsWith("[") && strData.EndsWith("]"))
                {
                    strNow = strData.Substring(1, strData.Length - 2);
                }
                else if (strNow == strSection && strData.StartsWith(strKey + "="))
                {
                    // The key must be followed directly by "=": for key "user", the line "user=
                    // abc" gives "abc", but "user = abc" never matches.
                    return strData.Substring(strKey.Length + 1).Trim();
                }
            }
            return "";
        }
    }
}
