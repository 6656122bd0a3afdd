/*
 * Loads the screen definition XML. It sets the shared title, keeps the raw report header text and
 * reads eleven comma-separated enable flags. It then copies the numeric attributes of each 項目
 * element into ModSETMF_Out_Main.gudt項目Data at that element's No.
 */
using System.Xml;
using Microsoft.VisualBasic;
using ModSETMF;

namespace FrmSetmf_Out
{
    /// <summary>
    /// 画面定義(SETMF_Out.xml)の読込み
    /// </summary>
    public static class mXml画面定義
    {
        public static string Xml帳票ヘッダー = "";         // "Dummy," ＋ 帳票・ＣＳＶの列見出し
        public static bool[] gbln有効 = new bool[11];       // 0..10 の有効フラグ

        public static void subXml読込(string strPath)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(strPath);
            XmlElement root = xmlDoc.DocumentElement;
            ModSETMF_Main.gHeaderTitle = root["タイトル"].InnerText;
            Xml帳票ヘッダー = root["帳票ヘッダー"].InnerText;
            string[] strFlag = root["有効"].InnerText.Split(',');
            for (int intCnt = 0; intCnt < gbln有効.Length; intCnt++)
            {
                // Only "1", after trimming, sets true. Fewer than eleven values throws
                // IndexOutOfRangeException.
                gbln有効[intCnt] = strFlag[intCnt].Trim() == "1";
            }
            foreach (XmlElement item in root.GetElementsByTagName("項目"))
            {
                // Conversion.Val reads the leading number and returns 0 for empty or non-numeric
                // text, so a missing No writes slot 0. A No above 30 throws.
                int intNo = (int)Conversion.Val(item.GetAttribute("No"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mintFlag = (int)Conversion.Val(item.GetAttribute("mintFlag"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mintToTxtFlag = (int)Conversion.Val(item.GetAttribute("mintToTxtFlag"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mintCopyFlag = (int)Conversion.Val(item.GetAttribute("mintCopyFlag"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mintHome = (int)Conversion.Val(item.GetAttribute("mintHome"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mlngInitFrom = (long)Conversion.Val(item.GetAttribute("mlngInitFrom"));
                ModSETMF_Out_Main.gudt項目Data[intNo].mlngInitTo = (long)Conversion.Val(item.GetAttribute("mlngInitTo"));
            }
        }
    }
}
