/*
 * Shared state for the output program. It holds per-item settings from the XML, INI values, the
 * database helper, the lookup form, the function-key panel and the result table that the report
 * draws.
 */
using System.Data;
using ClassLibrary1;

namespace ModSETMF
{
    /// <summary>
    /// 条件項目の定義(SETMF_Out.xml の項目 1..30)
    /// </summary>
    public struct udt項目Data
    {
        public int mintFlag;            // 1:表示
        public int mintToTxtFlag;       // 1:To 欄を表示
        public int mintCopyFlag;        // 1:From の Enter で To へ複写
        public int mintHome;            // 呼出しマスター番号
        public long mlngInitFrom;       // From 初期値
        public long mlngInitTo;         // To 初期値
    }

    public static class ModSETMF_Out_Main
    {
        /// <summary>
        /// Has 31 slots so item numbers 1..30 index directly.
        /// </summary>
        public static udt項目Data[] gudt項目Data = new udt項目Data[31];
        public static frmMASTER_GET.mfrmMASTER_GET gFrmMs_Get;
        public static int gintIni会社;
        public static clsCommDB.mclsCommDB gobjCommDB;
        public static long glngIni担当者;
        public static int gintIniCSV_WRITE_Last;
        public static string gstrIniCSV_WRITE_PATH = "";
        public static string gstrIniCSV_WRITE_PATHLast = "";
        public static string gstrPGMID = "SETMF_Out";
        /// <summary>
        /// Starts empty, so the report has no rows until the table is filled.
        /// </summary>
        public static DataTable gDBTable = new DataTable();
        public static cntFP gcntFP;
    }
}
