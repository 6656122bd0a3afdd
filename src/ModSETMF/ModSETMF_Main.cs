/*
 * Entry point and startup. It reads settings from SETMF_Out.ini beside the executable and loads
 * SETMF_Out.xml. It then opens the database, fills the code/name tables and builds the output
 * form. Values go into fields here and in ModSETMF_Out_Main, which the forms read as shared state.
 * If the connection fails, a message box is shown and Main returns without running a form.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ClassLibrary1;
using FrmSetmf_Out;
using Microsoft.VisualBasic;
using static ModSETMF.ModSETMF_Out_Main;

namespace ModSETMF
{
    public static class ModSETMF_Main
    {
        public static string gHeaderTitle = "";                 // 画面タイトル(SETMF_Out.xml)
        public static string gstrIniPDF_PATH = "";              // ＰＤＦ書出し先
        public static int gintPrintType;                        // 1:プレビュー 2:印刷 3:ＰＤＦ
        public static bool gblnDBOpen;                          // ＤＢ接続済み
        public static DataTable gdtbTenpo;                      // 店舗マスター
        public static DataTable gdtbDbnri;                      // 商品大分類マスター
        public static DataTable gdtbBunri;                      // 商品分類マスター
        public static DataTable gdtbBumon;                      // 商品部門マスター
        public static DataTable gdtbSiire;                      // 仕入先マスター
        public static DataTable gdtbMaker;                      // メーカーマスター
        public static DataTable gdtbClass;                      // クラスコードマスター

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A null result means startup stopped at the connection message.
            var frm = fnc起動処理();
            if (frm != null)
            {
                Application.Run(frm);
            }
        }

        /// <summary>
        /// ＩＮＩ・画面定義の読込み、ＤＢ接続、コンボマスターの読込み後、出力画面を作成する。
        /// </summary>
        public static mFrmSETMF_Out fnc起動処理()
        {
            string strIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SETMF_Out.ini");
            // Conversion.Val turns the "" returned for a missing key into 0.
            gintIni会社 = (int)Conversion.Val(cls共通処理.fncGetIni("SETMF_Out", "会社", strIni));
            glngIni担当者 = (long)Conversion.Val(cls共通処理.fncGetIni("SETMF_Out", "担当者", strIni));
            gstrIniCSV_WRITE_PATH = cls共通処理.fncGetIni("SETMF_Out", "CSV_WRITE_PATH", strIni);
            gstrIniCSV_WRITE_PATHLast = gstrIniCSV_WRITE_PATH;
            gintIniCSV_WRITE_Last = (int)Conversion.Val(cls共通処理.fncGetIni("SETMF_Out", "CSV_WRITE_Last", strIni));
            gstrIniPDF_PATH = cls共通処理.fncGetIni("SETMF_Out", "PDF_PATH", strIni);

            // Must run before any form is built, because it sets gHeaderTitle and the item
            // settings. A missing or malformed XML file throws from here.
            mXml画面定義.subXml読込(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SETMF_Out.xml"));

            gobjCommDB = new clsCommDB.mclsCommDB();
            // The log folder is set before fncDB_Open so that a connection error can be written to
            // the log.
            gobjCommDB.mstrLOG_PATH = cls共通処理.fncGetIni("SETMF_Out", "LOG_PATH", strIni);
            // A missing or non-numeric port makes uint.Parse throw inside fncDB_Open, which then
            // returns false.
            gblnDBOpen = gobjCommDB.fncDB_Open(cls共通処理.fncGetIni("DB", "server", strIni), cls共通処理.fncGetIni("DB", "port", strIni),
                cls共通処理.fncGetIni("DB", "database", strIni), cls共通処理.fncGetIni("DB", "user", strIni), cls共通処理.fncGetIni("DB", "password", strIni));
            if (!gblnDBOpen)
            {
                Interaction.MsgBox("データベースに接続できません。", MsgBoxStyle.OkOnly, gstrPGMID);
                return null;
            }

            // Each master is read once at startup and kept in CD order.
            gdtbTenpo = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM TENPOMF ORDER BY CD");
            gdtbDbnri = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM DBNRIMF ORDER BY CD");
            gdtbBunri = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM BUNRIMF ORDER BY CD");
            gdtbBumon = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM BUMONMF ORDER BY CD");
            gdtbSiire = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM SIIREMF ORDER BY CD");
            gdtbMaker = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM MAKERMF ORDER BY CD");
            gdtbClass = gobjCommDB.fncGET_DataTable("SELECT CD, NM FROM CLASSMF ORDER BY CD");

            gFrmMs_Get = new frmMASTER_GET.mfrmMASTER_GET();

            var frm = new mFrmSETMF_Out();
            frm.mintInMaster = 17;
            return frm;
        }
    }
}
