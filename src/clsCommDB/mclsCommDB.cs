/*
 * Helper for database access, logging and the save dialog, shared through
 * ModSETMF_Out_Main.gobjCommDB. fncDB_Open has to succeed first, because fncGET_DataTable and
 * FncGET_MSG run on the connection it stores. Saving takes two steps: set the mstrCSV_Write_*
 * inputs, call pfcCSV_Write_Main and check that mintCSV_Write_Status is 0. Then write each line
 * with pfcCSV_Write_Item. Exceptions in opening, the dialog and writing are caught and logged to
 * SETMF_Out.log.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MySqlConnector;

namespace clsCommDB
{
    /// <summary>
    /// データベース(MariaDB)・メッセージ・ログ・ＣＳＶ書出しの共通クラス
    /// </summary>
    public class mclsCommDB
    {
        /// <summary>
        /// Every query in this class runs on this connection.
        /// </summary>
        public MySqlConnection mcnnMate;
        public string mstrMsg_1 = "";               // FncGET_MSG で読んだメッセージ
        public string mstrLOG_PATH = "";            // ログファイルのフォルダ

        public string mstrCSV_Write_Title = "";     // 保存ダイアログの表題
        public string mstrCSV_Write_Path = "";      // 初期フォルダ(選択後はそのフォルダ)
        public string mstrCSV_Write_Name = "";      // 初期ファイル名
        public string mstrCSV_Write_Filter = "";    // ファイルの種類
        public string mstrCSV_Write_Filter_Chk = "";// 必須の拡張子
        public string mstrCSV_Write_File_Name = ""; // 選択されたファイル名
        public int mintCSV_Write_Status;            // 0:選択 1:キャンセル 2:拡張子違い 9:エラー

        public bool fncDB_Open(string strServer, string strPort, string strDB, string strUser, string strPass)
        {
            try
            {
                // utf8mb4 carries full Unicode, including characters outside the Basic
                // Multilingual Plane.
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = strServer,
                    Port = uint.Parse(strPort),
                    Database = strDB,
                    UserID = strUser,
                    Password = strPass,
                    CharacterSet = "utf8mb4",
                };
                mcnnMate = new MySqlConnection(builder.ConnectionString);
                mcnnMate.Open();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad port string, is logged and reported as false.
                psbログ出力("DB接続エラー : " + ex.Message);
                return false;
            }
        }

        public DataTable fncGET_DataTable(string strSQL, params MySqlParameter[] parameters)
        {
            var dtb = new DataTable();
            using (var cmd = new MySqlCommand(strSQL, mcnnMate))
            {
                // With no parameters, AddRange receives an empty array.
                cmd.Parameters.AddRange(parameters);
                using (var adapter = new MySqlDataAdapter(cmd))
                {
                    adapter.Fill(dtb);
                }
            }
            return dtb;
        }

        /// <summary>
        /// MSGMF のメッセージ番号 intFrom～intTo の最初の１件を mstrMsg_1 に読む。
        /// </summary>
        public bool FncGET_MSG(int intFrom, int intTo)
        {
            // ORDER BY NO makes row 0 the lowest number in range. For example, From 100 To 199
            // with rows 120 and 150 reads 120.
            DataTable dtb = fncGET_DataTable("SELECT MSG FROM MSGMF WHERE NO BETWEEN @f AND @t ORDER BY NO",
                new MySqlParameter("@f", intFrom), new MySqlParameter("@t", intTo));
            if (dtb.Rows.Count == 0)
            {
                // When nothing matches, mstrMsg_1 keeps its previous text.
                return false;
            }
            mstrMsg_1 = dtb.Rows[0]["MSG"].ToString();
            return true;
        }

        public void psbログ出力(string strLog)
        {
            // Appends one UTF-8 line in the form "yyyy/MM/dd HH:mm:ss,text". An empty LOG_PATH
            // makes the path relative to the working directory.
            File.AppendAllText(Path.Combine(mstrLOG_PATH, "SETMF_Out.log"),
                DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "," + strLog + "\r\n", Encoding.UTF8);
        }

        /// <summary>
        /// 保存ダイアログを表示し、mstrCSV_Write_File_Name・mstrCSV_Write_Path・mintCSV_Write_Status を設定する。
        /// </summary>
        public void pfcCSV_Write_Main()
        {
            // Cleared first so that a cancel or an error leaves no earlier file name behind.
            mstrCSV_Write_File_Name = "";
            try
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.Title = mstrCSV_Write_Title;
                    dlg.InitialDirectory = mstrCSV_Write_Path;
                    dlg.FileName = mstrCSV_Write_Name;
                    dlg.Filter = mstrCSV_Write_Filter;
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        mintCSV_Write_Status = 1;
                        return;
                    }
                    mstrCSV_Write_File_Name = dlg.FileName;
                    // The chosen folder becomes the initial folder for the next dialog.
                    mstrCSV_Write_Path = Path.GetDirectoryName(dlg.FileName);
                    // The check is a case-insensitive suffix test. With ".csv", "a.CSV" gives 0
                    // and "a.txt" gives 2. An empty check string accepts any name. The file name
                    // is kept in both cases.
                    mintCSV_Write_Status = dlg.FileName.EndsWith(mstrCSV_Write_Filter_Chk, StringComparison.OrdinalIgnoreCase) ? 0 : 2;
                }
            }
            catch (Exception ex)
            {
                psbログ出力("保存ダイアログ エラー : " + ex.Message);
                mintCSV_Write_Status = 9;
            }
        }

        /// <summary>
        /// strText を１行として書く(blnAppend が false の時は新規作成)。書けない時は false。
        /// </summary>
        public bool pfcCSV_Write_Item(string strPGMID, bool blnAppend, string strText)
        {
            try
            {
                // When blnAppend is false the file is created or truncated; when true the line
                // goes at the end. The file is opened and closed on every call.
                using (var sw = new StreamWriter(mstrCSV_Write_File_Name, blnAppend, Encoding.UTF8))
                {
                    // Trailing CR/LF is stripped, so text ending in "\r\n" still produces exactly
                    // one line break.
                    sw.WriteLine(strText.TrimEnd('\r', '\n'));
                }
                return true;
            }
            catch (Exception ex)
            {
                psbログ出力(strPGMID + ",ＣＳＶ書込みエラー : " + ex.Message);
                return false;
            }
        }
    }
}
